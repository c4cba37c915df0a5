namespace GaldaDex.IntelliControl.Entities.Enum
{
    /// <summary>
    /// The buttons of a message dialog: OK alone, or Yes and No.
    /// </summary>
    public enum eDialogType
    {
        OK = 0,
        YESNO = 1
    }
}
