/*
 * Mutes all audio by setting AudioListener.volume to zero, and returns an IDisposable that
 * restores the volume captured at that call.
 */
using System;
using UnityEngine;
using UniRx;

public static class MuteServices
{
    /// <summary>
    /// AudioListener.volume을 0으로 설정.
    /// </summary>
    public static IDisposable MuteAudioListener()
    {
        float prevVolume = AudioListener.volume;
        AudioListener.volume = 0f;

        return Disposable.Create(() => {
            AudioListener.volume = prevVolume;
        });
    }
}
