/*
 * Enums for a trigger's target kind and its condition; None is 0 in both.
 */
namespace UI
{
    public enum TrigType {
        None,
        Land,
        Building,
        StaticBuilding,
        Chapter
    }

    public enum TrigCond {
        None,
        OpenUI,
        Responce,
        OpenMenu,
        Directly,
        ChangeScene
    }
}
