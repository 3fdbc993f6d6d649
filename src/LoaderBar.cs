using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

	public class LoaderBar : MonoBehaviour {

		public int initialValue;

		public Text timeText;
		public Slider slider;
		public GameSceneUnit unit;

		//the time the whole thing appears on screen
		//will pick a value near this in the start method
		public float timeSpan = 23f;
		float currentTime;



		void Start () {
			if(unit == null)
			{
				unit = GameSceneUnit.FindObjectOfType<GameSceneUnit>();
			}
			// With the default 23, the span ends up between 21 and 26 seconds.
			timeSpan = Random.Range (timeSpan - 2f, timeSpan + 3f);
			slider.value = initialValue;
			currentTime = 0;

		}

		void Update () {
			//while loader is visible
			//increment time
			currentTime += ( Time.deltaTime / timeSpan ) ;

			//while slider is less than full,
			//occasionally update percentage text
			//move slider at same rate as time fills up (gets a little ahead at times)
			if (slider.value < 1) {
				// This is true for about 2.5% of frames, so the countdown text jumps irregularly.
				// For example, a value of 0.5 with a span of 24 shows "12 seconds remain".
				if (Random.Range (0, 200) < 5) {
					timeText.text = Mathf.Floor ((1 - slider.value) * timeSpan) + " seconds remain";
				}

				// This is true for about 15% of frames, so the bar moves in steps.
				if (Random.Range (0, 200) < 30) {
					slider.value = currentTime;
				}
			} else {

				//tell GameSceneUnit to pick up the game (onFinish)
				unit.FinishGame();
			}

		}
	}
