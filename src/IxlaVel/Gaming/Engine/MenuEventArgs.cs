/*
 * Serializable data for a menu event: the sender's name, a value and the kind of action.
 */
using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
    [Serializable]
    public class MenuEventArgs  {
        
		public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;

        /// <summary>
        /// The sender stays empty in this form.
        /// </summary>
        public MenuEventArgs (string value,MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }

        public MenuEventArgs (string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }

        /// <summary>
        /// The parameterless form leaves Sender and Value empty and defaults the action to
        /// SelectionTap.
        /// </summary>
        public MenuEventArgs ()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }

    }
}
