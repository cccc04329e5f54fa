/*
 * Holds one load request's URL, callbacks and icon name, keyed by URL and icon name joined with a
 * slash.
 */
namespace bundleload
{
    class LoadItem
    {
        public string url;
        public LoadCompleteCallback onSuccess;
        public LoadErrorCallback onFail;
        public string iconName;
        public string UUKEY
        {
            get
            {
                return this.url + "/" + this.iconName;
            }

        }
    }
}
