/*
 * Exception for command-line errors that carries a resource key and up to two string arguments in
 * place of message text. Its base message is empty, and the key and arguments survive
 * serialization.
 */
using System;
using System.Runtime.Serialization;
using System.Security.Permissions;

namespace DradeZo.TemplateEngine.XsltCompile
{
    [Serializable]
    internal class CmdLineException : Exception
    {
        private readonly string arg0;
        private readonly string arg1;
        private readonly string resKey;

        /// <summary>
        /// Only args[0] and args[1] are kept; extra arguments are ignored and missing ones stay
        /// null.
        /// </summary>
        public CmdLineException(Exception inner, string resKey, params string[] args)
            : base(string.Empty, inner)
        {
            this.resKey = resKey;
            if (args != null)
            {
                if (args.Length > 0)
                {
                    arg0 = args[0];
                }
                if (args.Length > 1)
                {
                    arg1 = args[1];
                }
            }
        }

        /// <summary>
        /// Reads back the ResKey, Arg0 and Arg1 values that GetObjectData writes; the names must
        /// match on both sides.
        /// </summary>
        protected CmdLineException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            resKey = info.GetString("ResKey");
            arg0 = info.GetString("Arg0");
            arg1 = info.GetString("Arg1");
        }

        [SecurityPermission(SecurityAction.LinkDemand, SerializationFormatter = true)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ResKey", resKey);
            info.AddValue("Arg0", arg0);
            info.AddValue("Arg1", arg1);
        }
    }
}
