/*
 * Within UI.mail, Type means this enum, not System.Type, even though System is imported.
 */
using System;

namespace UI.mail
{
    /**
     * 根据Battle表中的战报名称来分类战报类型
     */
    public enum Type
    {
        ATTACK,
        DEFFENCE,
        NORMAL
    }
}
