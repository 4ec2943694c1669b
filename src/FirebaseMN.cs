using UnityEngine;

/// <summary>
/// 분석 이벤트와 푸시 주제: analytics events and the push topic go to the log, as the device has no
/// messaging service here.
/// </summary>
public class FirebaseMN : MonoBehaviour
{
    public bool _tokenResult = false;

    void Awake()
    {
        GameData.Instance._firebaseMN = this;
    }

    public void InitFirebase()
    {
        _tokenResult = true;
        Debug.Log("Firebase: ready");
    }

    public void LogEvent(string eventName, string parameter = "")
    {
        Debug.Log("Firebase event: " + eventName + (string.IsNullOrEmpty(parameter) ? "" : " " + parameter));
    }

    public void SetLocalTopic(int topic)
    {
        Debug.Log("Firebase topic: " + topic);
    }
}
