// Stand-in for the Everyplay replay-recording plug-in (a recording service: not rebuilt; keeps state, records nothing).
using System;
using UnityEngine;

/// <summary>Recording calls: each prints one line; a new ReadyForRecording subscriber is told
/// at once that recording is ready.</summary>
public static class Everyplay
{
    static bool recording, paused;

    internal static void Reset() { recording = paused = false; }

    /// <summary>
    /// Unlike the plug-in, which raises this event itself once recording becomes available, this
    /// stub calls each new handler at once with true and ignores removal, so handlers are never
    /// unsubscribed.
    /// </summary>
    public static event Action<bool> ReadyForRecording
    {
        add
        {
            EngineHost.Print("[Everyplay] ReadyForRecording(True)");
            value(true);
        }
        remove { }
    }

    public static bool IsRecording()
    {
        EngineHost.Print("[Everyplay] IsRecording() -> " + recording);
        return recording;
    }

    public static bool IsPaused()
    {
        EngineHost.Print("[Everyplay] IsPaused() -> " + paused);
        return paused;
    }

    public static void StartRecording()
    {
        EngineHost.Print("[Everyplay] StartRecording()" + (recording ? " -> already recording" : string.Empty));
        recording = true;
        paused = false;
    }

    public static void StopRecording()
    {
        EngineHost.Print("[Everyplay] StopRecording()" + (recording ? string.Empty : " -> not recording"));
        recording = paused = false;
    }

    public static void PauseRecording()
    {
        EngineHost.Print("[Everyplay] PauseRecording()" + (recording ? string.Empty : " -> not recording"));
        paused = recording;
    }

    public static void ResumeRecording()
    {
        EngineHost.Print("[Everyplay] ResumeRecording()" + (recording ? string.Empty : " -> not recording"));
        paused = false;
    }

    public static void SetMetadata(string key, object value)
    {
        EngineHost.Print("[Everyplay] SetMetadata(" + key + ", " + value + ")");
    }

    public static void Show()
    {
        EngineHost.Print("[Everyplay] Show()");
    }

    public static void ShowSharingModal()
    {
        EngineHost.Print("[Everyplay] ShowSharingModal()");
    }
}
