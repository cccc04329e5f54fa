/*
 * An empty class with only a parameterless constructor that does nothing.
 */
using config;
using nornera.proto;
using UnityEngine;
using DG.Tweening;
using FairyGUI;
using Spine.Unity;
using UI.components;

namespace UI.union
{
    public class UIOfficerItem
    {
        public UIOfficerItem()
        {

        }
    }
}
