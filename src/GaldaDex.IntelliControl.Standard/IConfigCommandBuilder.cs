namespace GaldaDex.IntelliControl.Standard
{
    /// <summary>
    /// Lets callers build a command as a hex string or as bytes from a single command code.
    /// </summary>
    public interface IConfigCommandBuilder
    {
        string BuildStringCommand(int CommdFlag, string Data);
        byte[] BuildBytesCommand(int CommdFlag, string Data);
    }
}
