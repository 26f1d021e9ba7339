/*
 * Carries one posted notification: the sending component, the name of the function to run and
 * optional data.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public class Notification
    {
        public Component Sender;
        public string FunctionName;
        public object Data;

        /// <summary>
        /// Data is left null in this form.
        /// </summary>
        public Notification(Component sender, string functionName)
        {
            Sender = sender;
            FunctionName = functionName;
            Data = null;
        }

        public Notification(Component sender, string functionName, object data)
        {
            Sender = sender;
            FunctionName = functionName;
            Data = data;
        }
    }
}
