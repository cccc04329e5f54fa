/*
 * Small soldier view that positions and scales the base-class model from tables keyed by soldier
 * id, and can shrink it to a still-pose scale and back. SetStayStillScale and ResetScale read sid
 * and soldierModel, so InitWithSid must have run first. Unlike the large view, it does not start
 * the animation itself.
 */
using UnityEngine;
using FairyGUI;
using FairyGUI.Utils;
using System.Collections.Generic;

namespace UI
{
    public class UISoldierModelSmall : UISoldierModel
    {
        /// <summary>
        /// Model scale per soldier id; other ids use defaultModelScale of 300.
        /// </summary>
        Dictionary<string, Vector3> _modelScaleDict = new Dictionary<string, Vector3>()
        {
            {"13000018", new Vector3(190, 190, 190)},
            {"13000001", new Vector3(400, 400, 400)},
            {"13000005", new Vector3(400, 400, 400)},
            {"13000009", new Vector3(270, 270, 270)},
            {"13000013", new Vector3(270, 270, 270)},
            {"13000017", new Vector3(250, 250, 250)},
            {"13000003", new Vector3(350, 350, 350)},
            {"13000007", new Vector3(350, 350, 350)},
            {"13000011", new Vector3(350, 350, 350)},
            {"13000015", new Vector3(350, 350, 350)},
            {"13000019", new Vector3(350, 350, 350)},
        };
        /// <summary>
        /// Local position per soldier id; other ids use (126, -272, 1000).
        /// </summary>
        Dictionary<string, Vector3> _modelOffsetDict = new Dictionary<string, Vector3>()
        {
            {"13000010", new Vector3(126, -242, 1000)},
            {"13000014", new Vector3(126, -242, 1000)},
            {"13000018", new Vector3(126, -222, 1000)},
        };
        /// <summary>
        /// Extra turn on Y, added to the base 180 degree turn.
        /// </summary>
        Dictionary<string, Vector3> _modelRotateDict = new Dictionary<string, Vector3>()
        {
            {"13000004", new Vector3(0, -30, 0)},
            {"13000008", new Vector3(0, -30, 0)},
            {"13000012", new Vector3(0, -30, 0)},
            {"13000016", new Vector3(0, -30, 0)},
            {"13000020", new Vector3(0, -30, 0)},
        };

        /// <summary>
        /// Factor applied by SetStayStillScale.
        /// </summary>
        float defaultStillScaleRadio = 0.8f;
        Vector3 defaultModelScale = new Vector3(300, 300, 300);

        public UISoldierModelSmall() { }

        public void SetStayStillScale()
        {
            // Example: "13000009" goes from 270 to 216 on each axis; an unlisted id goes from 300
            // to 240.
            float ratio = defaultStillScaleRadio;
            if (_modelScaleDict.ContainsKey(sid))
            {
                soldierModel.transform.localScale = _modelScaleDict[sid] * ratio;
            }
            else
            {
                soldierModel.transform.localScale = defaultModelScale * ratio;
            }
        }

        public void ResetScale()
        {
            // Restores the scale InitWithSid set, undoing SetStayStillScale.
            if (_modelScaleDict.ContainsKey(sid))
            {
                soldierModel.transform.localScale = _modelScaleDict[sid];
            }
            else
            {
                soldierModel.transform.localScale = defaultModelScale;
            }
        }

        public override void InitWithSid(string sid)
        {
            base.InitWithSid(sid);

            // Example: "13000018" gets offset (126, -222, 1000) and scale 190.
            if (_modelOffsetDict.ContainsKey(sid))
            {
                soldierModel.transform.localPosition = _modelOffsetDict[sid];
            }
            else
            {
                soldierModel.transform.localPosition = new Vector3(126, -272, 1000);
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
        }
    }
}
