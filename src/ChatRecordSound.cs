/*
 * Records short voice clips from the first microphone through a lazily created shared instance.
 * startRecord resets per-clip state and begins capturing. stopRecord compresses the clip into
 * bytes, measures the elapsed time and posts VOICE_DONE. After that, soundByte and voiceTime hold
 * the result until the next start or clear. clearAudioClipMemory runs on both paths, so the clip
 * and microphone are released before a new recording and again after compression.
 */
using System;
using UnityEngine;

public class ChatRecordSound
{
    private static ChatRecordSound _instance;

    public int MicrophoneChannel = 1;
    /// <summary>
    /// Numbers each recording: startRecord copies the current value into _voiceIndex and then
    /// advances it, so the first clip gets 1 and the next gets 2.
    /// </summary>
    private int txtIndex = 1;

    private AudioClip recording;
    private float beginRecordTime;
    private Byte[] baseing;
    private float voiceLen;
    private string _voiceWord;
    private int _voiceIndex;
    private bool _wordBack;

    public static ChatRecordSound getInstance()
    {
        if (_instance == null)
        {
            _instance = new ChatRecordSound();
        }
        return _instance;
    }

    public void startRecord()
    {
        if (Microphone.devices.Length == 0)
        {
            OperateAlert.show(LanUtil.getValue(120211));
            return;
        }
        beginRecordTime = Time.realtimeSinceStartup;
        clearAudioClipMemory();
        _voiceWord = null;
        _voiceIndex = txtIndex;
        _wordBack = false;
        baseing = null;
        SDKInterface.CallSDKInterface("onBeginSpeaking", "");
        txtIndex++;
        // Records without looping into a 30-second buffer at 8000 Hz, which is room for 240000
        // samples per channel.
        recording = Microphone.Start(Microphone.devices[0], false, 30, 8000);
        MicrophoneChannel = recording.channels;
    }

    public void stopRecord()
    {
        if (recording == null)
        {
            return;
        }
        // Compression has to happen before clearAudioClipMemory below, because that call destroys
        // the clip being read here.
        baseing = AudioClipCompressor.CompressAudioClip(recording, BandMode.Narrow, 1f);
        voiceLen = Time.realtimeSinceStartup - beginRecordTime;
        clearAudioClipMemory();
        MsgUtil.callFunc("VOICE_DONE");
    }

    public string voiceWord
    {
        get
        {
            if (_voiceWord == null)
            {
                return "";
            }
            return _voiceWord;
        }
    }

    public Byte[] soundByte
    {
        get
        {
            return baseing;
        }
    }
    public float voiceTime
    {
        get
        {
            return voiceLen;
        }
    }

    public void clear()
    {
        clearAudioClipMemory();
        baseing = null;
    }

    public void clearAudioClipMemory()
    {
        if (recording != null)
        {
            UnityEngine.Object.Destroy(recording);
            recording = null;
        }
        if (Microphone.devices.Length != 0)
        {
            Microphone.End(Microphone.devices[0]);
        }
    }
}
