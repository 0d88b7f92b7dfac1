/*
 * Holds internal variables that are not tied to a PLC symbol. They are created when the class is
 * first used.
 */
using Selmo.Core;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;

namespace ElriTor
{
    public static class VariablesIntern
    {        
        /// <summary>
        /// pw_Settings
        /// </summary>
        public static  ItemVariable PasswordSettings=new ItemIntern("PasswordSettings", "<settings-password>", true);

        /// <summary>
        /// pw_Exit
        /// </summary>
        public static ItemVariable PasswordExit = new ItemIntern("PasswordExit", "<exit-password>", true);

        /// <summary>
        /// Starts as false. Unlike the two password items, its third argument is false.
        /// </summary>
        public static ItemVariable bSeqReset = new ItemIntern("bSeqReset", false, false);
    }
}
