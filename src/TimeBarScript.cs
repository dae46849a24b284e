/*
 * Counts a level timer down on a slider and a mirrored slider, and calls levelFailedMethod on
 * centeralGameObject once the value is 0.1 or less. Start fills both sliders to time and lowers
 * the bar on narrow screens; refreshTimer refills the timer and starts the countdown.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimeBarScript : MonoBehaviour
{

    public Slider mSlider;
    public Slider mSliderReflection;

    public float time;
    public GameObject centeralGameObject;
    public bool isTimerStarting;
    // Start is called before the first frame update

    void Start()
    {
        isTimerStarting = false;
        mSlider.maxValue = time;
        mSlider.value = time;

        mSliderReflection.maxValue = time;
        mSliderReflection.value = time;


        // The narrower range is tested first: aspect 0.45 gets -245, 0.5 gets -226, and 0.56 keeps
        // its position.
        if (Camera.main.aspect < 0.47f)
        {
            RectTransform myRectTransform = transform.GetComponent<RectTransform>();
            myRectTransform.anchoredPosition3D = new Vector3(myRectTransform.anchoredPosition3D.x, -245f, myRectTransform.anchoredPosition3D.z);
        }
        else if (Camera.main.aspect < 0.53f)
        {
            RectTransform myRectTransform = transform.GetComponent<RectTransform>();
            myRectTransform.anchoredPosition3D = new Vector3(myRectTransform.anchoredPosition3D.x, -226f, myRectTransform.anchoredPosition3D.z);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isTimerStarting == true)
        {
            mSlider.value -= Time.deltaTime;
            mSliderReflection.value = mSlider.value;


            // Nothing here clears isTimerStarting, so the call repeats every frame until other
            // code stops the timer.
            if (mSlider.value <= 0.1f)
            {//level failed
                centeralGameObject.GetComponent<GameControllerScript>().levelFailedMethod();
            }


        }

    }

    public void refreshTimer()
    {
        // Only the main slider is refilled; the reflection copies it on the next Update.
        mSlider.value = time;
        isTimerStarting = true;
    }
}
