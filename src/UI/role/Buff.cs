/*
 * Plain holder for one buff entry: its float value, buff id and changeColor flag, all set by the
 * constructor and readable within the assembly.
 */
using UnityEngine;

namespace UI.role
{
    /// <summary>
    /// 增益BUFF描述
    /// </summary>

    public class Buff
    {
        /// <summary>
        /// 是否加#
        /// </summary>
        internal bool changeColor;
        /// <summary>
        /// BUFF值
        /// </summary>
        internal float value;
        internal string buffId;

        public Buff(float value, bool changeColor, string buffId)
        {
            this.changeColor = changeColor;
            this.value = value;
            this.buffId = buffId;
        }

    }
}
