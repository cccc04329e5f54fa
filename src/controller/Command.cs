namespace controller
{
    /**
     * 所有command的子类的委托方法都是此方法，方便Command类的统一管理
     */
    public delegate void Command(Params _params);

    /**
     * 任务队列中任务的委托方法
     */
    public delegate void Command1();
}
