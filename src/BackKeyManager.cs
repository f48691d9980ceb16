/*
 * Routes the Escape key to the most recently registered back-step action, with lBackStepMethod
 * used as a stack. After each handled press, further presses are ignored for backstepHoldTime
 * seconds. Windows can also set isBlockBackStep to ignore presses while they tween.
 */
using UnityEngine;
using System.Collections.Generic;
using SA.Common.Pattern;

public class BackKeyManager : Singleton<BackKeyManager>
{
    List<System.Action> lBackStepMethod = new List<System.Action>();
    MyPauseController pauseController;

    float _backstepHoldTime = 0;

    public float backstepHoldTime;

    public bool isBackStepProcess = false;

    public bool isBlockBackStep = false;

    void Start()
    {
        pauseController = Singleton<MyPauseController>.Instance;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
			// Time.deltaTime is zero while timeScale is 0, so the countdown below could not
			// finish. Clearing the flag here lets Escape still work during a pause.
			if (Time.timeScale == 0)
				isBackStepProcess = false;

			if (isBackStepProcess==true || isBlockBackStep)
				return;

			isBackStepProcess = true;
			// For example, with 0.5 a second press within half a second of scaled time does
			// nothing.
			_backstepHoldTime = backstepHoldTime;
			
			if(lBackStepMethod.Count > 0)
			{
				Singleton<MySoundManager>.Instance.SoundEffect (SEffectType.Click_2);
				// Only the top entry runs, and it is not removed here, so the action must remove
				// itself.
				lBackStepMethod[lBackStepMethod.Count - 1].Invoke();
			}

        }
		if(isBackStepProcess == true)
		{
			_backstepHoldTime -= Time.deltaTime;
			
			if(_backstepHoldTime <= 0)
				isBackStepProcess = false;
		}
    }

    public void AddBackStepMethod(System.Action method)
    {
        // Delegate equality matches the same method on the same instance, so registering twice
        // keeps a single entry.
        if (lBackStepMethod.Contains(method) == true)
            return;

        lBackStepMethod.Add(method);
    }

    public void RemoveBackStepMethod(System.Action method)
    {
        if (lBackStepMethod.Contains(method) == true)
            lBackStepMethod.Remove(method);
    }

    public void ClearBackStepMethod()
    {
        lBackStepMethod.Clear();
    }
}
