namespace UI
{
    /**
     * 表示对话框和遮罩的位置关系
     */
    public enum Direct
    {
        /// <summary>
        /// UP is 0, so an unset direction places the dialog above.
        /// </summary>
        UP,         // 对话框在遮罩正上方
        DOWN,       // 对话框在遮罩正下方
        LEFT,       // 对话框在遮罩左侧
        RIGHT,      // 对话框在遮罩右侧
        CENTER,     // 对话框在遮罩中央
    }
}
