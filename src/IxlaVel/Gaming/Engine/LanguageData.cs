/*
 * Holds one localized entry: its code, message text, font, font material and colour.
 */
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public class LanguageData
    {

        public string Code;
        public string Message;
        public Font LanguageFont;
        Material fontMaterial;
        public Material FontMaterial
        {
            get
            {
                return fontMaterial;
            }
            set
            {
                // Stores a copy of the assigned material, so colouring this entry leaves the
                // source material unchanged.
                fontMaterial = new Material(value);
            }
        }
        public Color Forecolor;

        public LanguageData()
        {
            SetDefault();
        }

        //sets the default setting
        public void SetDefault()
        {
            Code = string.Empty;
            Message = string.Empty;
            LanguageFont = new Font();
        }
    }
}
