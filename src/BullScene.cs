/*
 * Drives a demo GUI for two copies of a bull, a low and a high poly one, kept on the same
 * animation. Buttons step through fifteen animation state names and three materials with
 * wrap-around, a slider sets Animator speed from 0.1 to 3, and two buttons choose which copy is
 * active.
 */
using UnityEngine;

public class BullScene : MonoBehaviour
{
    public GameObject bullLow;
    public GameObject bullHigh;

    public GUIText animationText;

    public Material material0;
    public Material material1;
    public Material material2;

    private int animationIndex = 0;

    /// <summary>
    /// Each name is passed to Animator.Play, so it must match a state name in both models'
    /// controllers.
    /// </summary>
    string[] animations =
        new string[]
    {
        "BullIdle", 
        "BullGrazing", 
        "BullSitting", 
        "BullSeatIdle", 
        "BullRaising", 
        "BullWalking", 
        "BullWalkingTurnLeft",
        "BullWalkingTurnRight",
        "BullRunning",
        "BullRunningTurnLeft",
        "BullRunningTurnRight",
        "BullPreCharge",
        "BullCharging",
        "BullRodeo",
        "BullDeath"
    };

    private float animationSpeed = 1f;

    private int materialIndex = 1;

    // Use this for initialization
    void Start()
    {
        animationText.text = animations[0];
    }

    void OnGUI()
    { 
        if(GUI.Button(new Rect(10f, 10f, 150f, 30f), "Previous animation"))
        {
            PreviousAnimation();
        }
        else if(GUI.Button(new Rect(10f, 50f, 150f, 30f), "Next animation"))
        {
            NextAnimation();
        }

        GUI.Label(new Rect(10f, 90f, 120f, 20f), "Animation Speed:");
        // OnGUI runs several times per frame, so the old value is kept and the Animators are
        // touched only when the slider actually moved.
        float temp = animationSpeed;
        animationSpeed = GUI.HorizontalSlider(new Rect(10f, 110f, 150f, 30f), animationSpeed, 0.1f, 3f);
        if(animationSpeed != temp)
        {
            ChangeAnimationSpeed();
        }

        if(GUI.Button(new Rect(10f, 170f, 100f, 30f), "Normal"))
        {
            ChangeToHighPoly();
        }
        else if(GUI.Button(new Rect(10f, 210f, 100f, 30f), "Low Poly"))
        {
            ChangeToLowPoly();
        }

        if(GUI.Button(new Rect(10f, 280f, 150f, 30f), "Previous material"))
        {
            PreviousMaterial();
        }
        else if(GUI.Button(new Rect(10f, 320f, 150f, 30f), "Next material"))
        {
            NextMaterial();
        }
    }

    private void PreviousAnimation()
    {
        animationIndex--;
        // Wraps from the first name to the last, so index 0 steps back to 14.
        if(animationIndex < 0)
        {
            animationIndex = animations.Length - 1;
        }

        UpdateAnimation();
    }

    private void NextAnimation()
    {
        animationIndex++;
        if(animationIndex > animations.Length - 1)
        {
            animationIndex = 0;
        }

        UpdateAnimation();
    }

    private void UpdateAnimation()
    {
        // Every animation switch resets speed to 1, which also moves the slider back, since the
        // slider reads animationSpeed.
        animationSpeed = 1;
        ChangeAnimationSpeed();

        string animationName = animations[animationIndex];
        animationText.text = animationName;
        bullLow.GetComponent<Animator>().Play(animationName); 
        bullHigh.GetComponent<Animator>().Play(animationName); 
    }

    private void ChangeAnimationSpeed()
    {
        bullLow.GetComponent<Animator>().speed = animationSpeed;
        bullHigh.GetComponent<Animator>().speed = animationSpeed;
    }

    private void ChangeToHighPoly()
    {
        bullLow.SetActive(false);
        bullHigh.SetActive(true);

        // UpdateAnimation resets speed to 1, so the slider value is saved around it and reapplied;
        // the replay puts the newly shown model on the current animation.
        float speed = animationSpeed;
        UpdateAnimation();
        animationSpeed = speed;
        ChangeAnimationSpeed();
    }

    private void ChangeToLowPoly()
    {
        bullLow.SetActive(true);
        bullHigh.SetActive(false);

        float speed = animationSpeed;
        UpdateAnimation();
        animationSpeed = speed;
        ChangeAnimationSpeed();
    }

    private void PreviousMaterial()
    {
        materialIndex--;
        // Three materials use indices 0 to 2; stepping back from 0 wraps to 2.
        if(materialIndex < 0)
        {
            materialIndex = 2;
        }

        UpdateMaterial();
        ChangeAnimationSpeed();
    }

    private void NextMaterial()
    {
        materialIndex++;
        if(materialIndex > 2)
        {
            materialIndex = 0;
        }

        UpdateMaterial();
    }

    private void UpdateMaterial()
    {
        // The switch covers only 0 to 2, and the wrap-around in both step methods keeps
        // materialIndex in that range.
        Material currentMaterial = null;

        switch(materialIndex)
        {
            case 0:
                currentMaterial = material0;
                break;
            case 1:
                currentMaterial = material1;
                break;
            case 2:
                currentMaterial = material2;
                break;
        }

        // Each model needs a child named bull with a Renderer; both get the same material, so
        // switching models keeps the look.
        bullLow.transform.FindChild("bull").GetComponent<Renderer>().material = currentMaterial;
        bullHigh.transform.FindChild("bull").GetComponent<Renderer>().material = currentMaterial;
    }
	
	// Update is called once per frame
	void Update () {
	   
	}
}
