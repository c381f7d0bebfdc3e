/*
 * Declares clMaterialeAcciaio as a public class in briraDor with no members.
 */
namespace briraDor
{
    public class clMaterialeAcciaio
    {
    }
}
