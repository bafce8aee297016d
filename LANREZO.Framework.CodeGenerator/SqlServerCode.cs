namespace LANREZO.Framework.CodeGenerator
{
    /// <summary>
    /// Declares no members and, lacking an access modifier, is internal to its assembly.
    /// </summary>
    class SqlServerCode
    {
    }
}
