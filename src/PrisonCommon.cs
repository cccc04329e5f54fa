/*
 * Lazily creates one shared PrisonCommon instance on first access and returns that same instance
 * on every later call.
 */
using UnityEngine;

public class PrisonCommon
{
    private static PrisonCommon _instance;
    public static PrisonCommon Inst
    {
        get
        {
            if (_instance == null)
            {
                _instance = new PrisonCommon();
            }
            return _instance;
        }
    }

}
