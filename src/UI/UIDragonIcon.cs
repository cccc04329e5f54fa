/*
 * Label that shows a dragon image in one of several variants chosen by a file-name prefix,
 * optionally with a level number.
 */
namespace UI {
    using FairyGUI;

    public class UIDragonIcon : GLabel
    {
        public UIDragonIcon() {}

        public void InitWithGid(string gid)
        {
            this.icon = UIUitls.IconPath("Dragons", gid);
        }

        public void InitWithGidM(string gid)
        {
            // The m_, s_ and img_ prefixes select different images of the same dragon id in the
            // Dragons folder.
            this.icon = UIUitls.IconPath("Dragons", "m_" + gid);
        }

        public void InitWithGidS(string gid)
        {
            this.icon = UIUitls.IconPath("Dragons", "s_" + gid);
        }

        public void InitWithImgGid(string gid)
        {
            this.icon = UIUitls.IconPath("Dragons", "img_" + gid);
        }

        public void InitWithDragon(nornera.proto.Dragon dragon)
        {
            this.InitWithGidM(dragon.gid);
            // The level child is optional. Layouts without it show only the image.
            var levelObj = this.GetChild("level");
            if (levelObj != null)
            {
                var levelNum = levelObj as GTextField;
                UIUitls.Set(levelNum, dragon.level);
            }
        }

        public void InitWithDesignedDragon(string gid, int level)
        {
            // Same as InitWithDragon, but takes the id and level directly instead of a proto.
            this.InitWithGidM(gid);
            var levelObj = this.GetChild("level");
            if (levelObj != null)
            {
                var levelNum = levelObj as GTextField;
                UIUitls.Set(levelNum, level);
            }
        }
    }
}
