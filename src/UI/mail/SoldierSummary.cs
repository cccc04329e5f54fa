/*
 * Plain holder for soldier counts; every field starts at zero.
 */
using UnityEngine;

namespace UI.mail
{
    public class SoldierSummary
    {
        public int original;
        public int wounded;
        public int survive;
        public int powerLose;
        public int armyLose;
        public int battleSurvive;
        public int backNum;

        public SoldierSummary(){}
    }
}
