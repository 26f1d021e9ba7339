/*
 * Looks up a localized entry by its code in a per-language XML text resource. It returns the
 * entry's text with the language's font and a material coloured from the entry. GetRegionalText
 * loads the language's Content asset, falling back to English, and gets the font and material from
 * GetRegionalFont. The material's own colour serves as the default for any colour channel the
 * entry leaves out.
 */
using System;
using System.Xml;
using UnityEngine;


namespace IxlaVel.Gaming.Engine
{
    public partial class MultilingualManager
    {        
        /// <summary>
        /// Shared across calls and overwritten by every GetRegionalFont call.
        /// </summary>
        static Font lFont = new Font();
        static Material lFontMaterial;

        public static LanguageData GetRegionalText(string xmlTag)
        {
            return GetRegionalText(xmlTag, "English");
        }

        public static LanguageData GetRegionalText(string xmlTag, string language)
        {
            //using xml data in to get significant information
            LanguageData content = new LanguageData();
            XmlDocument msgDataXmlDoc = new XmlDocument();
            // With no resolver, the parser does not fetch external DTDs or entities the XML refers
            // to.
            msgDataXmlDoc.XmlResolver = null;
            //data has to be in following format:
            /*<?xml version="1.0" encoding="utf-8" ?>
            <Language>
                <Data>
                    <Code>DISENABLED</Code>
                    <Text><![CDATA[English]]></Text>
                    <Forecolor>
                        <r>120</r>
                        <g>0</g>
                        <b>120</b>
                        <a>255</a>
                    </Forecolor>
                </Data>
            </Language>*/

            float fontcolr_r, fontcolr_g, fontcolr_b, fontcolr_a;
            // The path is Language/<language>/Content. A missing asset falls back to English, and
            // if that is missing too an exception is thrown.
            TextAsset dataTextAsset = (TextAsset)Resources.Load("Language/" + language + "/Content");
            if (dataTextAsset == null)
            {
                dataTextAsset = (TextAsset)Resources.Load ("Language/English/Content");
                if (dataTextAsset == null) {
                    throw new Exception("Default Language English not found..");
                }
            }

            // GetRegionalFont must yield a non-null material, since its colour is read right away
            // for the log line and as the default.
            GetRegionalFont(out lFont, out lFontMaterial, language);
			MyDebug.Log("MultilingualManager::GetRegionalText => Color: " + lFontMaterial.color);
            fontcolr_r = lFontMaterial.color.r;
            fontcolr_g = lFontMaterial.color.g;
            fontcolr_b = lFontMaterial.color.b;
            fontcolr_a = lFontMaterial.color.a;

            if (dataTextAsset != null)
            {
                msgDataXmlDoc.LoadXml(dataTextAsset.text);
                // Selects the first Data element whose Code child equals the tag.
                string sPath = "Language/Data[Code='" + xmlTag + "']";
                XmlNode oNode = msgDataXmlDoc.SelectSingleNode(sPath);

                // If no entry matches, the result is the constructor default: empty code and
                // message, a new Font and no material.
                if (oNode != null)
                {
                    content = new LanguageData();

                    content.Code = xmlTag;
                    content.LanguageFont = lFont;
                    // The setter copies the material, so the colour set below changes only this
                    // entry's copy and not the shared lFontMaterial.
                    content.FontMaterial = lFontMaterial;

                    XmlNode oTemp = oNode.SelectSingleNode("Text");
                    if (oTemp != null)
                    {
                        content.Message = oTemp.InnerText;
                    }

                    oTemp = oNode.SelectSingleNode("Forecolor/r");
                    if (oTemp != null)
                    {
                        // TryParse sets the channel to 0 when the text is not a number. Values
                        // above 2 are treated as 0 to 255 and divided by 255, so 120 gives about 0.47
                        // and 255 gives 1. Values above 1 up to 2 clamp to 1. The result is
                        // then made non-negative, so -0.5 becomes 0.5. Green, blue and alpha
                        // follow the same steps.
                        float.TryParse(oTemp.InnerText, out fontcolr_r);
                        if (fontcolr_r > 2)
                        {
                            fontcolr_r = fontcolr_r / 255;
                        }
                        else if (fontcolr_r > 1)
                        {
                            fontcolr_r = Mathf.Clamp01(fontcolr_r);
                        }
                        fontcolr_r = Math.Abs(fontcolr_r);
                    }

                    oTemp = oNode.SelectSingleNode("Forecolor/g");
                    if (oTemp != null)
                    {
                        float.TryParse(oTemp.InnerText, out fontcolr_g);
                        if (fontcolr_g > 2)
                        {
                            fontcolr_g = fontcolr_g / 255;
                        }
                        else if (fontcolr_g > 1)
                        {
                            fontcolr_g = Mathf.Clamp01(fontcolr_g);
                        }
                        fontcolr_g = Math.Abs(fontcolr_g);
                    }

                    oTemp = oNode.SelectSingleNode("Forecolor/b");
                    if (oTemp != null)
                    {
                        float.TryParse(oTemp.InnerText, out fontcolr_b);
                        if (fontcolr_b > 2)
                        {
                            fontcolr_b = fontcolr_b / 255;
                        }
                        else if (fontcolr_b > 1)
                        {
                            fontcolr_b = Mathf.Clamp01(fontcolr_b);
                        }
                        fontcolr_b = Math.Abs(fontcolr_b);
                    }

                    oTemp = oNode.SelectSingleNode("Forecolor/a");
                    if (oTemp != null)
                    {
                        float.TryParse(oTemp.InnerText, out fontcolr_a);
                        if (fontcolr_a > 2)
                        {
                            fontcolr_a = fontcolr_a / 255;
                        }
                        else if (fontcolr_a > 1)
                        {
                            fontcolr_a = Mathf.Clamp01(fontcolr_a);
                        }
                        fontcolr_a = Math.Abs(fontcolr_a);
                    }
                    // A channel whose element is missing keeps the value from the material's
                    // original colour.
                    content.FontMaterial.SetColor("_Color", new Color(fontcolr_r, fontcolr_g, fontcolr_b, fontcolr_a));
                }
            }
            return content;
        }
    }
}
