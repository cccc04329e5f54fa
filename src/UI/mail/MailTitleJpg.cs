/*
 * Six image kinds numbered 0 to 5 in order; WIN is the default.
 */
namespace UI.mail
{
    /**
     * 列表每一项中用到的图片，根据图片的类型显示不同的图片
     */
    public enum MailTitleJpg
    {
        WIN,
        LOSE,
        SCOUT,
        TRANSPORT,
        HUNT,
        GATHER
    }
}
