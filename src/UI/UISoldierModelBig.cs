/*
 * Large soldier view that, after the base class loads the model, applies a per-soldier offset,
 * scale and extra turn from fixed tables keyed by soldier id, then starts the animation. Ids
 * missing from a table get the defaults coded in InitWithSid.
 */
using UnityEngine;
using FairyGUI;
using System.Collections.Generic;

namespace UI
{
    public class UISoldierModelBig : UISoldierModel
    {
        /// <summary>
        /// Model scale per soldier id; other ids use defaultModelScale of 400.
        /// </summary>
        Dictionary<string, Vector3> _modelScaleDict = new Dictionary<string, Vector3>()
        {
            {"13000001", new Vector3(500, 500, 500)},
            {"13000005", new Vector3(500, 500, 500)},
            {"13000009", new Vector3(350, 350, 350)},
            {"13000013", new Vector3(350, 350, 350)},
            {"13000017", new Vector3(320, 320, 320)},
            {"13000002", new Vector3(350, 350, 350)},
            {"13000006", new Vector3(350, 350, 350)},
            {"13000010", new Vector3(320, 320, 320)},
            {"13000014", new Vector3(320, 320, 320)},
            {"13000018", new Vector3(200, 200, 200)},
        };
        /// <summary>
        /// Local position per soldier id; other ids use (147, -382, 1000).
        /// </summary>
        Dictionary<string, Vector3> _modelOffsetDict = new Dictionary<string, Vector3>()
        {
            {"13000010", new Vector3(147, -350, 1000)},
            {"13000014", new Vector3(147, -350, 1000)},
            {"13000018", new Vector3(147, -300, 1000)},
        };
        /// <summary>
        /// Extra turn added to the base 180 degree turn, giving 150 degrees on Y.
        /// </summary>
        Dictionary<string, Vector3> _modelRotateDict = new Dictionary<string, Vector3>()
        {
            {"13000004", new Vector3(0, -30, 0)},
            {"13000008", new Vector3(0, -30, 0)},
            {"13000012", new Vector3(0, -30, 0)},
            {"13000016", new Vector3(0, -30, 0)},
            {"13000020", new Vector3(0, -30, 0)},
        };
        Vector3 defaultModelScale = new Vector3(400, 400, 400);

        public UISoldierModelBig() { }

        public override void InitWithSid(string sid)
        {
            base.InitWithSid(sid);

            // Example: "13000010" gets offset (147, -350, 1000) and scale 320, while "13000004"
            // keeps the default position and scale 400 but is turned by -30.
            if (_modelOffsetDict.ContainsKey(sid))
            {
                soldierModel.transform.localPosition = _modelOffsetDict[sid];
            }
            else
            {
                soldierModel.transform.localPosition = new Vector3(147, -382, 1000);
            }
            if (_modelScaleDict.ContainsKey(sid))
            {
                soldierModel.transform.localScale = _modelScaleDict[sid];
            }
            else
            {
                soldierModel.transform.localScale = defaultModelScale;
            }
            if (_modelRotateDict.ContainsKey(sid))
            {
                soldierModel.transform.Rotate(_modelRotateDict[sid]);
            }
            // Lets the wrapped model be clipped by stencil masks of its container.
            wrapper.supportStencil = true;

            // One-shot timer: the animation starts 0.1 seconds later, not within this call.
            Timers.inst.Add(0.1f, 1, (object param) =>
            {
                PlayModelAnimation(true);
            });
        }
    }
}
