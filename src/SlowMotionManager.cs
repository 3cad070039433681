/*
 * Controls the global time scale for slow motion. SetScaleNow applies a scale at once, and
 * MoveTowardsScale eases toward a scale frame by frame in the TowardsScale coroutine.
 * PingPongScale runs a sequence that Update advances through pingPongState: ease down, hold for
 * the delay, then ease back to 1. ReturnToNormal skips straight to the ease back. Nothing advances
 * while GameMaster reports a pause.
 */
using System.Collections;
using UnityEngine;

public class SlowMotionManager : MonoBehaviour
{
    private float timeScale;

    private float tmpScale;
    private float tmpSpeed;
    private float tmpSpeedUp;
    private float tmpSpeedDown;
    private float tmpDelay;

    private bool tmpScaleSounds;

    private bool isDelay;
    private bool isScaling;

    /// <summary>
    /// The states are: -1 idle, 0 start easing down, 1 wait for the easing and then the delay, 2
    /// start easing up, 3 wait for the finish.
    /// </summary>
    private int pingPongState;

    private GameMaster gameMaster;

    public float TimeScale
    {
        get { return timeScale; }
    }

    private void Start()
    {
        timeScale = 1f;

        pingPongState = -1;
        isScaling = false;

        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameMaster>();
    }

    private void Update()
    {
        if (gameMaster != null && !gameMaster.IsPaused)
        {
            PingPongScaleManager();
        }
    }

    //Для осуществления scale в обе стороны
    private void PingPongScaleManager()
    {
        //Перешли к уменьшению скорости, инициали корутину
        if (pingPongState == 0)
        {         
            tmpSpeed = tmpSpeedDown;
            StartCoroutine("TowardsScale", tmpScaleSounds);
            isScaling = true;
            pingPongState = 1;
        }

        //Ожидаем окончания корутины, после этого - ожидание
        else if (pingPongState == 1)
        {
            if (!isScaling && !isDelay)
            {
                isDelay = true;
                StartCoroutine("Delay");
            }
        }

        //Выставили на 1 (теоретически можно было бы потом возвращаться в 0)
        //Переход к следующей корутине
        else if (pingPongState == 2)
        {
            //Стоп для корутины задержки
            StopCoroutine("Delay");
            isDelay = false;

            tmpScale = 1f;
            isScaling = true;
            tmpSpeed = tmpSpeedUp;
            StartCoroutine("TowardsScale", tmpScaleSounds);

            pingPongState = 3;
        }
        //После перехода отсюда, пингпонг закончен, прекращаем
        else if (pingPongState == 3)
        {
            if (!isScaling)
            {
                pingPongState = -1;
            }
        }
    }

    public void ReturnToNormal()
    {
        pingPongState = 2;
    }

    public void ResetTimeScale()
    {
        SetScaleNow(1f, true);
    }

    public void SetScaleNow(float scale, bool scaleSounds)
    {
        timeScale = scale;
        Time.timeScale = scale;
        // The physics step follows the scale: at 0.5 it becomes 1/60 of a second instead of 1/30.
        Time.fixedDeltaTime = Time.timeScale*1f/30f; //0.03333f

        if (scaleSounds)
        {
            var audios = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];

            foreach (var audio in audios)
            {
                // Pitch follows the scale on each active audio source found, except one named
                // Sniper, the player's mouth source and the music voice source.
                if (audio.name != "Sniper" &&
                    (gameMaster == null ||
                     (gameMaster != null && 
                     gameMaster.PlayerBehaviour.PlayerEffectsManager.MouthAudioSource != audio)) &&
                    (MusicManager.Instance.VoiceAudioSource == null ||
                    (MusicManager.Instance.VoiceAudioSource != null &&
                     audio != MusicManager.Instance.VoiceAudioSource)))
                {
                    audio.pitch = scale;
                }
            }
        }
    }

    public void MoveTowardsScale(float scale, float speed, bool scaleSounds)
    {
        tmpScale = scale;
        tmpSpeed = speed;
        tmpScaleSounds = scaleSounds;
        isScaling = true;
        StartCoroutine("TowardsScale");
    }

    public void PingPongScale(float scale, float speedDown, float speedUp, float delay, bool scaleSounds)
    {
        // Only stores the parameters. The next unpaused Update sees state 0 and starts easing
        // down.
        pingPongState = 0;
        tmpScale = scale;
        tmpSpeedUp = speedUp;
        tmpSpeedDown = speedDown;
        tmpScaleSounds = scaleSounds;
        tmpDelay = delay;
    }

    private IEnumerator Delay()
    {
        while (isDelay)
        {
            // WaitForSeconds uses scaled time, so at a scale of 0.2 a delay of 1 lasts about 5
            // real seconds. If the game is paused when the wait ends, the coroutine waits again.
            yield return new WaitForSeconds(tmpDelay);

            if (gameMaster != null && !gameMaster.IsPaused)
            {
                pingPongState = 2;
                isDelay = false;
            }
        }
    }

    private IEnumerator TowardsScale()
    {
        while (true)
        {
            if (gameMaster != null && !gameMaster.IsPaused)
            {
                if (tmpScale != timeScale)
                {
                    // Steps by tmpSpeed per frame, not per second, so going from 1 to 0.2 at a
                    // speed of 0.05 takes 16 frames.
                    timeScale = Mathf.MoveTowards(timeScale, tmpScale, tmpSpeed);
                    SetScaleNow(timeScale, tmpScaleSounds);
                }
                else
                {
                    StopCoroutine("TowardsScale");
                    // Clearing isScaling is what allows states 1 and 3 to move on.
                    isScaling = false;
                }
            }
            yield return new WaitForEndOfFrame();
        }
    }
};
