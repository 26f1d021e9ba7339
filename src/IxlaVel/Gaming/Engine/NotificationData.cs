/*
 * Serializable notification payload: the sender's name, a value and the kind of menu action.
 */
using UnityEngine;
using System;

namespace IxlaVel.Gaming.Engine {
    [Serializable]
    public class NotificationData  {
        
		public string Sender = string.Empty;
        public string Value = string.Empty;
        public MenuExecutation ActionType;

        /// <summary>
        /// The sender stays empty in this form.
        /// </summary>
        public NotificationData (string value,MenuExecutation type)
        {
            Sender = string.Empty;
            Value = value;
            ActionType = type;
        }

        public NotificationData (string sender, string value, MenuExecutation type)
        {
            Sender = sender;
            Value = value;
            ActionType = type;
        }

        /// <summary>
        /// The parameterless form leaves Sender and Value empty and defaults the action to
        /// SelectionTap.
        /// </summary>
        public NotificationData ()
        {
            Value = string.Empty;
            ActionType = MenuExecutation.SelectionTap;
        }

    }
}
