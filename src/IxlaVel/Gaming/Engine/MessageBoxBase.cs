/*
 * Opens a modal message box through the static Show overloads and reports the pressed button back
 * to the caller through Unity's name-based SendMessage. Show stores the caller, callback name,
 * style and offsets in static fields. Reading Instance then creates a new named GameObject with a
 * MessageBox component, whose Awake adds the mesh, renderer, input component and text child at
 * once. Show then sets the message text and raises GameEngine.IsMessageOn. Start runs later and
 * reads those statics to lay out the background, tint, text and buttons. A button press calls
 * GetResult, which destroys the box, sends the result to the stored caller and clears the flag.
 */
using System.Collections.Generic;
using UnityEngine;

namespace IxlaVel.Gaming.Engine
{
    public abstract class MessageBoxBase : MonoBehaviour
    {
        #region Instance members

        //Models
        Mesh meshMessageType;
        Material materialMessageType;

        //Other Gameobjects
        MeshFilter meshFilter;
        /// <summary>
        /// Holds a throwaway instance of the model prefab only long enough to take its mesh.
        /// </summary>
        GameObject tempGameObject;

        //Resources
        Font fontMessage;

        //helper
        Camera guiCam;

        //Message box gameobject
        GameObject gameObjectText;
        
        //Font info
        Vector3 messagePosition =  new Vector3();

        # endregion

        #region Global Members

        /// <summary>
        /// Gets the message offset.
        /// </summary>
        public static Vector3 MessageOffset = Vector3.zero;

        /// <summary>
        /// Gets the message box offset.
        /// </summary>
        static Vector3 messageBoxOffsetFromScreen = Vector3.zero;

        /// <summary>
        /// Multiplier of button width for the button being placed, set per button in
        /// SetButtonPosition.
        /// </summary>
        float xPositions;

        // Private members
        int currentButtonNo;
        /// <summary>
        /// Half the button count rounded down; it stays 0 for a single button, so that button is
        /// centred.
        /// </summary>
        float leftSideButtons;
        int noOfButtons;
        
        /// <summary>
        /// Buttons made by CreateButtons, in the order they were added. SetButtonPosition parents
        /// and places them in that same order.
        /// </summary>
        List<GameObject> buttons = new List<GameObject> ();

        //button
        Vector3 buttonPosition = new Vector3 ();
        /// <summary>
        /// Text shown in the box. Show sets it right after creating the object, which is before
        /// Start copies it into the TextMesh, so changes after Start are not displayed.
        /// </summary>
        public string Message = string.Empty;

        /// <summary>
        /// Name of the box most recently requested by Show; Instance creates the object under this
        /// name and Show finds it again by it.
        /// </summary>
        static string messageBoxName;

        #endregion

        /// <summary>
        /// Style read by a box's Start to pick its buttons; being static, a later Show changes it
        /// for any box whose Start has not run yet.
        /// </summary>
        static MessageBoxStyle messageBoxStyle = MessageBoxStyle.YesOkNo;

        static MessageBox instance;

        /// <summary>
        /// Gets the instance.
        /// </summary>
        /// <value>The instance.</value>
        public static MessageBox Instance {
            // Every read creates a new GameObject named messageBoxName with a MessageBox component
            // and returns it, so each access opens another box; Show reads it exactly once per
            // call.
            get {
                instance = new GameObject(messageBoxName).AddComponent<MessageBox> ();
                return instance;
            }
        }

        // Awake is called when the script instance is being loaded.
        void Awake ()
        {
            // AddComponent runs Awake immediately when Instance creates the object, so these
            // components and the text child exist before Show continues.
            gameObject.AddComponent (typeof(MeshFilter));
            gameObject.AddComponent (typeof(MeshRenderer));
            gameObject.AddComponent (typeof(IxlaVelInputMBox));

            gameObjectText = new GameObject ("Message", new System.Type[]{ typeof(TextMesh), typeof(MeshRenderer) });
            // The text child gets layer 9 here because the layer loop in Start runs before the
            // child is parented, so that loop does not reach it.
            gameObjectText.layer = 9;
            fontMessage = new Font ();
        }

        // Start is called just before any of the Update methods is called the first time.
        void Start ()
        {
            // Needs an object tagged GUICamera in the scene. The box is placed at that camera's
            // position moved by -3 on z and then shifted by the box offset passed to Show.
            guiCam = GameObject.FindWithTag ("GUICamera").camera;
            // A fresh list, so only the buttons made by this box are laid out.
            buttons = new List<GameObject> ();
            transform.position = new Vector3 (0, 0, -3) + guiCam.transform.position;
            transform.position += messageBoxOffsetFromScreen;
            meshFilter = gameObject.GetComponent<MeshFilter> ();
            renderer.material = (Material)Resources.Load ("_Models/UI/Comman/Materials/uiMatMessageBackground");
            tempGameObject = Instantiate (Resources.Load ("_Models/UI/Comman/uiMesMassgae")) as GameObject;
            // The background mesh is the first MeshFilter under an instance of the shared model
            // prefab; the button takes the second MeshFilter of the same prefab.
            meshFilter.mesh = tempGameObject.GetComponentsInChildren<MeshFilter> () [0].mesh;
            DestroyImmediate (tempGameObject);           
            fontMessage = (Font)Resources.Load ("Fonts/Message");
            messageBackTint = Instantiate(Resources.Load("Prefabs/Engine/TintScreen")) as GameObject;
            // The tint screen becomes a child, scaled 100 by 100 on x and y and set 0.5 back on
            // local z, so it spans far past the edges of the box.
            messageBackTint.transform.parent = transform;
            messageBackTint.transform.localPosition = new Vector3(0,0,-0.5f);
            messageBackTint.transform.localScale = new Vector3(100,100,0);
            // Everything under the box at this point, including the tint, goes to layer 9; the
            // buttons are not children yet and set their own layer in their Start.
            gameObject.layer = 9;
            foreach (Transform child in gameObject.GetComponentsInChildren<Transform>())
            {
                child.gameObject.layer = 9;
            }
            // The text sits at half the background mesh's bounds size on x and y, at z 0.15; for a
            // 4 by 2 mesh that is (2, 1, 0.15), before MessageOffset is added.
            messagePosition = new Vector3 (meshFilter.mesh.bounds.size.x / 2, meshFilter.mesh.bounds.size.y / 2, 0.15f);
            gameObjectText.transform.parent = gameObject.transform;
            gameObjectText.GetComponent<TextMesh> ().font = fontMessage;
            gameObjectText.renderer.material = fontMessage.material;
            // FontColor is read here, once; changing it after Start does not recolour the text.
            gameObjectText.renderer.material.SetColor ("_Color", FontColor);
            gameObjectText.GetComponent<TextMesh> ().text = Message;
            gameObjectText.transform.localScale = new Vector3 (0.06f, 0.06f, 0.06f);
            gameObjectText.transform.localPosition = messagePosition;
            // MessageOffset comes from the Vector2 passed to Show, so its z is 0 and only x and y
            // move the text.
            gameObjectText.transform.localPosition += MessageOffset;
            gameObjectText.transform.eulerAngles = TextRotation;
        
            // Buttons must exist before they are placed; placing them also makes them children of
            // the box.
            CreateButtons ();
            SetButtonPosition ();
        }

        GameObject messageBackTint;

        /// <summary>
        /// Instantiates one MessageButton prefab per answer for the stored style and sets its
        /// label, camera and result value before the button's Start runs, since that Start reads
        /// Text and Cam. Ok gives one button, OkCancel two, YesOkNo three, and any other style
        /// gives Yes and No; the indexes used below must match the order of Add.
        /// </summary>
        void CreateButtons ()
        {
            switch (messageBoxStyle)
            {
                case MessageBoxStyle.Ok:
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [0].GetComponent<MessageButton> ().Text = "OK";
                    buttons [0].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [0].GetComponent<MessageButton> ().ButtonValue = MessageResult.Ok;
                    break;
                case MessageBoxStyle.OkCancel:
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [0].GetComponent<MessageButton> ().Text = "OK";
                    buttons [0].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [0].GetComponent<MessageButton> ().ButtonValue = MessageResult.Ok;
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [1].GetComponent<MessageButton> ().Text = "Cancel";
                    buttons [1].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [1].GetComponent<MessageButton> ().ButtonValue = MessageResult.Cancel;
                    break;
                case MessageBoxStyle.YesOkNo:
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [0].GetComponent<MessageButton> ().Text = "Yes";
                    buttons [0].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [0].GetComponent<MessageButton> ().ButtonValue = MessageResult.Yes;
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [1].GetComponent<MessageButton> ().Text = "Ok";
                    buttons [1].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [1].GetComponent<MessageButton> ().ButtonValue = MessageResult.Ok;
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [2].GetComponent<MessageButton> ().Text = "No";
                    buttons [2].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [2].GetComponent<MessageButton> ().ButtonValue = MessageResult.No;
                    break;
                default:
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [0].GetComponent<MessageButton> ().Text = "Yes";
                    buttons [0].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [0].GetComponent<MessageButton> ().ButtonValue = MessageResult.Yes;
                    buttons.Add ((Instantiate (Resources.Load ("Prefabs/Engine/MessageButton")) as GameObject));
                    buttons [1].GetComponent<MessageButton> ().Text = "No";
                    buttons [1].GetComponent<MessageButton> ().Cam = guiCam;
                    buttons [1].GetComponent<MessageButton> ().ButtonValue = MessageResult.No;
                    break;
            }
        }

        /// <summary>
        /// Parents each button to the box and sets its local position below the background. The y
        /// value is minus half the box height minus half the button height. With two buttons
        /// leftSideButtons is 1, so button 0 gets multiplier 1 and button 1 gets 0, turned into -1,
        /// each times half a button width. With three it is also 1, giving 1, 0 and -1 times a full
        /// button width. A single button stays at x 0.
        /// </summary>
        void SetButtonPosition ()
        {   
            noOfButtons = buttons.Count;
            leftSideButtons = 0;
            if (noOfButtons > 1)
            {
                leftSideButtons = noOfButtons / 2;
            }
            currentButtonNo = 0;
            xPositions = 1;
            foreach (GameObject button in buttons)
            {
                button.transform.parent = gameObject.transform;
                buttonPosition = new Vector3 (0, -(meshFilter.mesh.bounds.size.y / 2), 0);
                // ButtonMeshFilter is already set because the button's Awake ran when the prefab
                // was instantiated.
                buttonPosition -= new Vector3 (0, button.GetComponent<MessageButton> ().ButtonMeshFilter.mesh.bounds.size.y / 2, 0);

                if (leftSideButtons != 0)
                {
                    xPositions = leftSideButtons - currentButtonNo;
                    xPositions = Mathf.RoundToInt (xPositions);
                    if (noOfButtons == 2)
                    {
                        xPositions = xPositions == 0 ? -1 : xPositions;
                        buttonPosition += new Vector3 (button.GetComponent<MessageButton> ().ButtonMeshFilter.mesh.bounds.size.x / 2 * xPositions, 0, 0);
                    }
                    else
                    {
                        buttonPosition += new Vector3 (button.GetComponent<MessageButton> ().ButtonMeshFilter.mesh.bounds.size.x * xPositions, 0, 0);
                    }
                }
                button.transform.localPosition = buttonPosition;
                currentButtonNo++;
            }
        }

        #region Code For Showing the Message Box

        /// <summary>
        /// Overloads without a sender pass null and an empty action, so no callback is sent when a
        /// button is pressed.
        /// </summary>
        public static void Show (string message, MessageBoxStyle style)
        {
            Show (null, string.Empty, message, style, Vector2.zero, Vector3.zero);
        }

        public static void Show (string message, MessageBoxStyle style, Vector3 messageBoxOffset)
        {
            Show (null, string.Empty, message, style, Vector2.zero, messageBoxOffset);
        }

        public static void Show (string message, MessageBoxStyle style, Vector2 messageOffset)
        {
            Show (null, string.Empty, message, style, messageOffset, Vector3.zero);
        }

        public static void Show (string message, MessageBoxStyle style, Vector2 messageOffset, Vector3 messageBoxOffset)
        {
            Show (null, string.Empty, message, style, messageOffset, messageBoxOffset);
        }

        /// <summary>
        /// Overloads that leave out the style use Ok, which gives a single button.
        /// </summary>
        public static void Show (Component sender, string action, string message)
        {
            Show (sender, action, message, MessageBoxStyle.Ok, Vector2.zero, Vector3.zero);
        }

        public static void Show (Component sender, string action, string message, Vector2 messageOffset)
        {
            Show (sender, action, message, MessageBoxStyle.Ok, messageOffset, Vector3.zero);
        }

        public static void Show (Component sender, string action, string message, Vector3 messageBoxOffset)
        {
            Show (sender, action, message, MessageBoxStyle.Ok, Vector2.zero, messageBoxOffset);
        }

        public static void Show (Component sender, string action, string message, MessageBoxStyle style)
        {
            Show (sender, action, message, style, Vector2.zero, Vector3.zero);
        }

        public static void Show (Component sender, string action, string message, MessageBoxStyle style, Vector2 messageOffset)
        {
            Show (sender, action, message, style, messageOffset, Vector3.zero);
        }

        public static void Show (Component sender, string action, string message, MessageBoxStyle style, Vector3 messageBoxOffset)
        {
            Show (sender, action, message, style, Vector2.zero, messageBoxOffset);
        }

        /// <summary>
        /// Every other overload ends here. The values go into static fields because the new box's
        /// Start and GetResult read them later. Opening a second box before the first is answered
        /// makes both boxes use the newer caller and callback.
        /// </summary>
        public static void Show (Component sender, string action, string message, MessageBoxStyle style, Vector2 messageOffset, Vector3 messageBoxOffset)
        {
            caller = sender;
            callBackFunction = action;
            messageBoxOffsetFromScreen = messageBoxOffset; 
            MessageOffset = messageOffset;
            messageBoxStyle = style;
            messageBoxOffsetFromScreen = messageBoxOffset;
            // The name is MessageBox_ plus a random whole number from 0 to 499, padded to three
            // digits; 7 gives MessageBox_007.
            messageBoxName = "MessageBox_" + UnityEngine.Random.Range(0,500).ToString().PadLeft(3, '0');
            
			// Reading Instance creates the box and runs its Awake; that box then gets the message
			// text.
			if(Instance != null)
            { 
                instance.Message = message;
                instance.gameObject.SetActiveRecursively(true);

                // Stays true until a button press reaches GetResult.
                GameEngine.IsMessageOn = true;
            }
        }

        #endregion

        #region Code called by the Message Box buttons

        /// <summary>
        /// Reached through SendMessage from a child MessageButton, carrying that button's result.
        /// Destroy takes effect only at the end of the frame, so the callback still runs while the
        /// box exists. The caller's method named callBackFunction receives the MessageResult, and a
        /// missing method is ignored.
        /// </summary>
        void GetResult (MessageResult result)
        {
            Destroy (gameObject);
            // Call the delegate
            if (caller != null && callBackFunction != string.Empty)
            {
                caller.SendMessage (callBackFunction, result, SendMessageOptions.DontRequireReceiver);
            }
            GameEngine.IsMessageOn = false;
        }

        #endregion

        /// <summary>
        /// Shared by all boxes: the component to notify and the name of its method, both set by
        /// Show.
        /// </summary>
        static Component caller;
        static string callBackFunction;
        /// <summary>
        /// Euler angles given to the text in Start; the default turns it 180 degrees about y.
        /// </summary>
        public Vector3 TextRotation = new Vector3(0, 180f, 0);

        public Color FontColor = Color.white;
    }
}
