/*
 * Holds an alert count and an enemy-alert flag; the empty constructor leaves both at their
 * defaults of 0 and false.
 */
using System;
using data;
using DG.Tweening;
using Facebook.Unity;
using FairyGUI;
using nornera.proto;
using UI.chat;
using UnityEngine;
using Random = UnityEngine.Random;
using manager;

namespace UI.role
{
    public class AlertData
    {
        public int alertCount;
        public bool hasEnemyAlert;
        public AlertData()
        {
        }
    }
}
