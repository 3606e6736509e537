/*
 * Event data with two plain string slots, a command name and an argument, both null until set and
 * stored without any checks.
 */
using System;

namespace DradeZo.SiteFactory.ExtendedControls
{
    public class MenuItemArgument : EventArgs
    {
        private string _argument;

        private string _commandName;

        #region Public Methods

        public string Argument
        {
            get { return _argument; }
            set { _argument = value; }
        }

        public string CommandName
        {
            get { return _commandName; }
            set { _commandName = value; }
        }

        #endregion
    }
}
