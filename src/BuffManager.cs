/*
 * Holds one multiplier for each support-box type and sets each back to 1 when its timer runs out.
 * Other components read these multipliers through the getters. StartBuff sends a type to its
 * Start...Buff method, which stores the value and duration and restarts that type's countdown
 * coroutine by name. Each coroutine takes 0.1 off the remaining time every 0.1 seconds, but only
 * while the GameManager on the GameMaster-tagged object reports IsGame, so the countdown freezes
 * outside play. GetBuffPercentTime turns remaining and full time into a percent that HUD code
 * polls.
 */
using System.Collections;
using UnityEngine;

public class BuffManager : MonoBehaviour
{
    /// <summary>
    /// The neutral value is 1. A buff replaces it with its value instead of adding to it, and
    /// expiry sets it back to 1.
    /// </summary>
    private float accuracy = 1;
    private float damage = 1;
    private float fireRate = 1;
    private float regen = 1;
    private float reload = 1;
    private float score = 1;
        
    /// <summary>
    /// Kept as the reciprocal of accuracy: an accuracy buff of 2 gives 0.5 here, and both return to
    /// 1 together.
    /// </summary>
    private float inAccuracy = 1;

    public float InAccuracy
    {
        get { return inAccuracy; }
    }

    public float Damage
    {
        get { return damage; }
    }

    public float FireRate
    {
        get { return fireRate; }
    }

    public float Regen
    {
        get { return regen; }
    }

    public float Reload
    {
        get { return reload; }
    }

    public float Score
    {
        get { return score; }
    }

    /// <summary>
    /// Full duration of the latest buff of each type, used as the denominator of the percent. It
    /// stays 0 until that type is first started.
    /// </summary>
    private float maxTimeAccuracy;
    private float maxTimeDamage;
    private float maxTimefireRate;
    private float maxTimeRegen;
    private float maxTimeReload;
    private float maxTimeScore;

    /// <summary>
    /// Seconds left for each type. The matching coroutine counts it down in 0.1 steps and clamps it
    /// to 0 at expiry.
    /// </summary>
    private float remainingTimeAccuracy;
    private float remainingTimeDamage;
    private float remainingTimefireRate;
    private float remainingTimeRegen;
    private float remainingTimeReload;
    private float remainingTimeScore;

    private GameManager gameMaster;

    private void Start()
    {
        // Looked up once. The coroutines read its IsGame flag on every tick, so the tagged object
        // with a GameManager must exist when Start runs.
        gameMaster = GameObject.FindGameObjectWithTag("GameMaster").GetComponent<GameManager>();
    }

    /// <summary>
    /// Types with no case are ignored. Starting a type that is already running overwrites its value
    /// and restarts its timer at the new full time, so buffs of one type never stack.
    /// </summary>
    public void StartBuff(SupportBoxType type, float val, float time)
    {
        switch (type)
        {
            case SupportBoxType.accuracy:
                StartAccuracyBuff(val, time);
                break;
            case SupportBoxType.damage:
                StartDamageBuff(val, time);
                break;
            case SupportBoxType.fireRate:
                StartfireRateBuff(val, time);
                break;
            case SupportBoxType.regen:
                StartRegenBuff(val, time);
                break;
            case SupportBoxType.reload:
                StartReloadBuff(val, time);
                break;
            case SupportBoxType.score:
                StartScoreBuff(val, time);
                break;
            default:
                break;
        }
    }

    public float GetBuffPercentTime(SupportBoxType type)
    {
        float percent = -1;

        switch (type)
        {
            case SupportBoxType.accuracy:
                percent = GetPercentTime(maxTimeAccuracy, remainingTimeAccuracy);
                break;
            case SupportBoxType.damage:
                percent = GetPercentTime(maxTimeDamage, remainingTimeDamage);
                break;
            case SupportBoxType.fireRate:
                percent = GetPercentTime(maxTimefireRate, remainingTimefireRate);
                break;
            case SupportBoxType.regen:
                percent = GetPercentTime(maxTimeRegen, remainingTimeRegen);
                break;
            case SupportBoxType.reload:
                percent = GetPercentTime(maxTimeReload, remainingTimeReload);
                break;
            case SupportBoxType.score:
                percent = GetPercentTime(maxTimeScore, remainingTimeScore);
                break;
            default:
                percent = -1;
                break;
        }
        
        return percent;
    }

    private float GetPercentTime(float max, float current)
    {
        float val = -1;
        if (max != 0)
        {
            // Example: a max of 10 with 2.5 left gives 0.25, which is returned as 25.
            val = current/max;
        }
        
        // While max is still 0, the -1 placeholder is scaled too, so a type that was never started
        // reports -100. Callers treat any value at or below 0 as ended.
        return 100*val;
    }

    private void StartAccuracyBuff(float val, float time)
    {
        accuracy = val;
        inAccuracy = 1 / accuracy;
        maxTimeAccuracy = time;
        remainingTimeAccuracy = time;

        // Stopping by the same string name ends any countdown still running for this type, so only
        // one coroutine decrements the timer. The new one then starts from the full time.
        StopCoroutine("AccuracyBuff");
        StartCoroutine("AccuracyBuff");
    }

    private IEnumerator AccuracyBuff()
    {
        // WaitForSeconds runs on scaled time, so a slow-motion time scale stretches the buff in
        // real seconds. A time of 5 takes about 50 active ticks.
        while (remainingTimeAccuracy > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimeAccuracy -= 0.1f;
            }

            // Checked right after the decrement, so the multiplier resets on the tick that crosses
            // zero rather than one wait later. Storing exactly 0 makes the percent read 0 instead
            // of a small negative number.
            if (remainingTimeAccuracy <= 0)
            {
                accuracy = 1;
                inAccuracy = 1;
                remainingTimeAccuracy = 0;

                StopCoroutine("AccuracyBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StartDamageBuff(float val, float time)
    {
        damage = val;
        maxTimeDamage = time;
        remainingTimeDamage = time;

        StopCoroutine("DamageBuff");
        StartCoroutine("DamageBuff");
    }

    private IEnumerator DamageBuff()
    {
        while (remainingTimeDamage > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimeDamage -= 0.1f;
            }

            if (remainingTimeDamage <= 0)
            {
                damage = 1;
                remainingTimeDamage = 0;

                StopCoroutine("DamageBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StartfireRateBuff(float val, float time)
    {
        fireRate = val;
        maxTimefireRate = time;
        remainingTimefireRate = time;

        // Only this string has to match the coroutine method name for the stop and restart to
        // reach it.
        StopCoroutine("FireRateBuff");
        StartCoroutine("FireRateBuff");
    }

    private IEnumerator FireRateBuff()
    {
        while (remainingTimefireRate > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimefireRate -= 0.1f;
            }

            if (remainingTimefireRate <= 0)
            {
                fireRate = 1;
                remainingTimefireRate = 0;

                StopCoroutine("FireRateBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StartRegenBuff(float val, float time)
    {
        regen = val;
        maxTimeRegen = time;
        remainingTimeRegen = time;

        StopCoroutine("RegenBuff");
        StartCoroutine("RegenBuff");
    }

    private IEnumerator RegenBuff()
    {
        while (remainingTimeRegen > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimeRegen -= 0.1f;
            }

            if (remainingTimeRegen <= 0)
            {
                regen = 1;
                remainingTimeRegen = 0;

                StopCoroutine("RegenBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    private void StartReloadBuff(float val, float time)
    {
        reload = val;
        maxTimeReload = time;
        remainingTimeReload = time;

        StopCoroutine("ReloadBuff");
        StartCoroutine("ReloadBuff");
    }

    private IEnumerator ReloadBuff()
    {
        while (remainingTimeReload > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimeReload -= 0.1f;
            }

            if (remainingTimeReload <= 0)
            {
                reload = 1;
                remainingTimeReload = 0;

                StopCoroutine("ReloadBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }


    private void StartScoreBuff(float val, float time)
    {
        score = val;
        maxTimeScore = time;
        remainingTimeScore = time;

        StopCoroutine("ScoreBuff");
        StartCoroutine("ScoreBuff");
    }

    private IEnumerator ScoreBuff()
    {
        while (remainingTimeScore > 0)
        {
            if (gameMaster.IsGame)
            {
                remainingTimeScore -= 0.1f;
            }

            if (remainingTimeScore <= 0)
            {
                // Once the timer expires, the percent for this type reads 0, which the HUD icon
                // takes as the end of the buff.
                score = 1;
                remainingTimeScore = 0;
                
                StopCoroutine("ScoreBuff");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }
};
