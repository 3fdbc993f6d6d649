using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;



	/// <summary>
	/// Crowdfunding parody screen: one button per entry in answers, sharing a single amount dialog
	/// whose panels are swapped by the Show methods.
	/// </summary>
	public class KickMe : MonoBehaviour {
		[HideInInspector] public GameSceneUnit unit;

		public GameObject answerPrefab;
		public Transform answerPanel;
		public UIInputController uiController;
		public GameObject dialogPrefab;

		public GameObject cursorPrefab;

		public QuitDialogOptionsScript optionsScript;

		//the UI canvas on the overlay layer
		public GameObject overlayCanvas;

		public AudioClip Ugh11Clip;
		public AudioClip Ugh22Clip;
		public AudioClip Ugh31Clip;

		AnswerButton[] buttons;
		AmountDialog amountDialog;

		AnswerButton clickedButton;

		string[] answers = new string[] {
			"\nTier 1 - ONE can make a difference\nPay what you want\n",
			"\nTier 2 - TWO powerful (all previous + enjoyed the game)\n$25\n",
			"\nTier 3 - The THREE force (all previous + your face among the gods of gaming + possible stock/shares* )\n$450\n"
		};

		bool firstUpdate = true;
		void Start () {
		}


		// Update is called once per frame
		void Update () {
			// Setup runs once, on the first frame, so unit can still be assigned from outside
			// before the buttons are built.
			if (firstUpdate) {
				if(unit == null)
				{
					unit = GameSceneUnit.FindObjectOfType<GameSceneUnit>();
					Debug.Log(unit);
					if (unit != null)
						Debug.Log(unit.data);
				}
				CreateAnswerButtons();
				PrepDialog();
				firstUpdate = false;	
			}
		}


		public void CreateAnswerButtons() {
			buttons = new AnswerButton[answers.Length];
			//for each answer, instantiate a button
			for (int i = 0; i < answers.Length; i++) {
				//create little spider
				GameObject inst = GameObject.Instantiate(answerPrefab);
				AnswerButton button = inst.GetComponent<AnswerButton>();

				//SET ans id for each button
				// Set nextIDs to unit[i].data.nextIDs int value
				// Set next scene id if known
				if (unit != null && unit.data != null) {
					// Button i takes nextIDs[i], so nextIDs needs at least as many entries as
					// answers (three). Without unit data, idAssoc keeps its prefab value.
					button.idAssoc = unit.data.nextIDs[i];
				}

				//set the text and onclick method for each button.
				button.text.text = answers[i];
				Button newButton = inst.GetComponent<Button>();
				// Copy the index so each listener keeps its own value. Capturing i directly would
				// give every button the final loop value, 3.
				int ind = i;
				newButton.onClick.AddListener(() => HandleClick(button, ind));

				//move little spider to his place in the array and store him
				inst.transform.SetParent(answerPanel);
				// Reset scale after parenting, because SetParent keeps the world scale by default.
				inst.transform.localScale = Vector3.one;
				buttons[i] = button;
			}

		}


		void HandleClick(AnswerButton btn, int ind)
		{
			Debug.Log("clik " + ind);

			clickedButton = btn;

			//if you clicked the donate button
			//go to dialog in this script
			if (ind == 0) {
				ShowAmount ();


			} else {

				ShowThanks ();
			}
		}

		//runs on the first update - prepares the dialog so it's ready to be shown
		void PrepDialog() {
			//instantiate the object in the proper location.
			GameObject inst = GameObject.Instantiate (dialogPrefab, Vector3.zero, Quaternion.identity);

			//save eferences to the components within the prefab
			amountDialog = inst.GetComponent<AmountDialog> ();


			//all these listeners on the buttons
			amountDialog.cancelButton.onClick.AddListener(() => {
				amountDialog.gameObject.SetActive (false);
			});
			amountDialog.okButton.onClick.AddListener(() => {
				ConfirmAmount();
			});

			amountDialog.errorOkButton.onClick.AddListener(() => {
				ConfirmError();
			});
			amountDialog.thanksOkButton.onClick.AddListener(() => {
				ConfirmThanks();
			});
			amountDialog.thanksCancelButton.onClick.AddListener (() => {
				amountDialog.gameObject.SetActive (false);
			});



			//position it so that it fills the overlay panel
			amountDialog.gameObject.transform.SetParent (overlayCanvas.transform);
			// Zero offsets make the dialog fill the overlay canvas when its anchors are stretched.
			RectTransform inst_rt = amountDialog.gameObject.GetComponent<RectTransform> ();
			inst_rt.localScale = Vector3.one;
			inst_rt.offsetMin = new Vector2 (0, 0);
			inst_rt.offsetMax = new Vector2 (0, 0);

			//hide DIALOG AT START
			amountDialog.gameObject.SetActive(false);

		}

		//makes the amount dialog appear with the proper panel on top
		void ShowAmount() {
			// Exactly one of the three panels is active at a time.
			amountDialog.gameObject.SetActive (true);
			amountDialog.amountPanelObject.SetActive (true);
			amountDialog.errorPanelObject.SetActive (false);
			amountDialog.thanksPanelObject.SetActive (false);

			GetComponent<AudioSource>().PlayOneShot(Ugh22Clip);
			// Focus the input field so the player can type without clicking it first.
			EventSystem.current.SetSelectedGameObject (amountDialog.input.gameObject);
		}
		//makes the amount dialog appear with the proper panel on top
		void ShowError() {
			amountDialog.gameObject.SetActive (true);
			amountDialog.amountPanelObject.SetActive (false);
			amountDialog.errorPanelObject.SetActive (true);
			amountDialog.thanksPanelObject.SetActive (false);

			GetComponent<AudioSource>().PlayOneShot(Ugh11Clip);
		}
		//makes the amount dialog appear with the proper panel on top
		void ShowThanks() {
			amountDialog.gameObject.SetActive (true);
			amountDialog.amountPanelObject.SetActive (false);
			amountDialog.errorPanelObject.SetActive (false);
			amountDialog.thanksPanelObject.SetActive (true);

			GetComponent<AudioSource>().PlayOneShot(Ugh31Clip);
		}
		void ConfirmAmount() {
			Debug.Log ("confirming amount");
			Debug.Log( amountDialog.input.text );

			//if less than or equal to 5 - err
			//else - thanks
			//if empty string, send a zero value
			string s = amountDialog.input.text;
			// An empty or non-numeric field counts as 0, which falls into the error branch.
			float amt = 0;
			if (s != string.Empty)
				float.TryParse (s, out amt);

			// Exactly 5 is rejected. For example, 5 shows the error panel and 5.01 shows thanks.
			if( amt <= 5){
				Debug.Log("NOT ENUF");
				ShowError();

			}else{
				ShowThanks();
			}
		}
		void ConfirmError() {
			Debug.Log ("confirm err");
			//if there was an error text in the dialog box, hide it at this point
			ShowAmount();
		}
		void ConfirmThanks() {
			Debug.Log ("confirm thanks");
			// clickedButton is set in HandleClick, which always runs before any panel is shown.
			GoToGameNode(clickedButton.idAssoc);
		}



		//just closes this scene and goes to the game, with proper node
		void GoToGameNode(int node_id) {
			Debug.Log ("Go to game node: " + node_id);
			//should go via gamecontrol
			Singleton<GameControl>.instance.NextNodeChosen(node_id);

			// Remove this screen only after GameControl has been given the next node.
			Destroy (this.gameObject);


		}












	}
