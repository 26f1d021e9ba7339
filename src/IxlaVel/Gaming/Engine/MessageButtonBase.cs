/*
 * Draws one message box button and reports a press to its parent box. Awake gives it the button
 * material and the second mesh of the message model, so the box can read ButtonMeshFilter right
 * after instantiating it. The box then sets Text, Cam and ButtonValue before Start builds the
 * screen rectangle and the label. Update sends GetResult with ButtonValue to the parent when the
 * last touch release falls inside that rectangle.
 */
using System;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public abstract class MessageButtonBase : MonoBehaviour
    {
        [HideInInspector]
        public Camera Cam;
        [HideInInspector]
        public string Text;
        [HideInInspector]
        public MessageResult ButtonValue;
        [HideInInspector]
        public MeshFilter ButtonMeshFilter;

        GameObject gameObjectText;
        Rect buttonRect;
        Font buttonFont;
        GameObject tempGameObject;
        [HideInInspector]
        public Vector3 TextRotation = new Vector3(0, 180f, 0);
        /// <summary>
        /// Gets the button rect.
        /// </summary>
        /// <value>The button rect.</value>
        public Rect ButtonRect {
            get { return buttonRect; }
        }

        [HideInInspector]
        public Color FontColor = Color.white;

        // Awake is called when the script instance is being loaded.
        void Awake ()
        {
            buttonFont = new Font ();
            gameObjectText = new GameObject ("Text", new Type[]{ typeof(TextMesh), typeof(MeshRenderer) });
            // The prefab must already carry a MeshRenderer and a MeshFilter, because both are used
            // here.
            renderer.material = (Material)Resources.Load ("_Models/UI/Comman/Materials/uiMatMessageButton");
            ButtonMeshFilter = gameObject.GetComponent<MeshFilter> ();
            tempGameObject = Instantiate (Resources.Load ("_Models/UI/Comman/uiMesMassgae")) as GameObject;
            ButtonMeshFilter.mesh = tempGameObject.GetComponentsInChildren<MeshFilter> () [1].mesh;
            Destroy (tempGameObject);

        }

        // Start is called just before any of the Update methods is called the first time.
        void Start ()
        {

            // The screen rectangle is computed once, after the box has parented and placed the
            // button; it is not recomputed if the box moves later.
            buttonRect = GameEngine.GetBoundingRect (transform, Cam);
            buttonFont = (Font)Resources.Load ("Fonts/MessageButtonText");
            gameObjectText.transform.parent = gameObject.transform;
            gameObjectText.GetComponent<TextMesh> ().font = buttonFont;
            gameObjectText.renderer.material = buttonFont.material;
            gameObjectText.renderer.material.SetColor ("_Color",  FontColor);
            gameObjectText.GetComponent<TextMesh> ().text = Text;
            gameObjectText.GetComponent<TextMesh> ().alignment = TextAlignment.Center;
            gameObjectText.GetComponent<TextMesh> ().anchor = TextAnchor.MiddleCenter;
            gameObjectText.transform.localScale = new Vector3 (0.08f, 0.08f, 0.08f);
            gameObjectText.transform.localPosition = new Vector3 (0, 0, 0.25f);
            gameObjectText.transform.eulerAngles = TextRotation;
            gameObject.layer = 9;
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 9;
            }
        }
        // Update is called every frame, if the MonoBehaviour is enabled.
        void Update ()
        {
            // Checked every frame. A hit posts an AudioPlaySFX notification with the click clip and
            // sends GetResult to the parent box, which destroys itself and its buttons.
            if (buttonRect.Contains (IxlaVelInputMBoxBase.TouchUp)) {
                
                NotificationCentre.PostNotification (new Notification (this, "AudioPlaySFX", _PGS.ClickClipNo));
                transform.parent.SendMessage ("GetResult", ButtonValue, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
