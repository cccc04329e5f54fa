namespace UI
{
    // 问自己是否需要Loop的回调
    public delegate bool IsLoopSelf(string id);
}
