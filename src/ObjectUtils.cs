/*
 * Finds scene components: the camera controller on the main camera, and each scene-logic type on a
 * GameObject named "SceneLogic". Each scene lookup returns null when that object is absent, and
 * also when it exists but lacks the requested component, so callers must check the result. Every
 * call runs GameObject.Find again, which scans the active objects.
 */
using UnityEngine;

public static class ObjectUtils
{
	/// <summary>
	/// Needs Camera.main to exist, and finds it again on every call.
	/// </summary>
	public static CameraControl CameraControl()
	{
		return Camera.main.GetComponent<CameraControl>();
	}

    public static CitySceneLogic CitySceneLogic()
    {
        GameObject scene = GameObject.Find("SceneLogic");
        if (scene != null)
        {
            return scene.GetComponent<CitySceneLogic>();
        }
        return null;
    }

    public static WorldSceneLogic WorldSceneLogic()
    {
        GameObject scene = GameObject.Find("SceneLogic");
        if (scene != null)
        {
            return scene.GetComponent<WorldSceneLogic>();
        }
        return null;
    }

    public static war.WarSceneLogic WarSceneLogic()
    {
        GameObject scene = GameObject.Find("SceneLogic");
        if (scene != null)
        {
            return scene.GetComponent<war.WarSceneLogic>();
        }
        return null;
    }

    public static ChallengeSceneLogic ChallengeSceneLogic()
    {
        GameObject scene = GameObject.Find("SceneLogic");
        if (scene != null)
        {
            return scene.GetComponent<ChallengeSceneLogic>();
        }
        return null;
    }

    public static DragonCaveSceneLogic DragonCaveSceneLogic()
    {
        GameObject scene = GameObject.Find("SceneLogic");
        if (scene != null)
        {
            return scene.GetComponent<DragonCaveSceneLogic>();
        }
        return null;
    }
}
