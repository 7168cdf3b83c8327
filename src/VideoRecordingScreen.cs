/*
 * Wires four screen buttons to Everyplay calls: opening its view, starting and stopping a
 * recording, and replaying the last one. A static flag records whether recording is running, so
 * whenever this screen is enabled the start and stop buttons show whichever action is currently
 * valid. The replay button stays hidden until a recording has been stopped.
 */
using UnityEngine;

public class VideoRecordingScreen : MonoBehaviour 
{

	UIButton m_openEveryPlayButton;

	UIButton m_recordingStartButton;

	UIButton m_recordingStopButton;

	UIButton m_recordedVideoButton;

	GameController m_gameController;

	void Awake() 
	{
		m_openEveryPlayButton = transform.Find("BR/everyplay_button").GetComponent<UIButton>();

		m_recordingStartButton = transform.Find("BR/recording_start_button").GetComponent<UIButton>();

		m_recordingStopButton = transform.Find("BR/recording_stop_button").GetComponent<UIButton>();

		m_recordedVideoButton = transform.Find("BR/recorded_video_button").GetComponent<UIButton>();

		m_gameController = GameObject.Find("UI").GetComponent<GameController>();


		m_openEveryPlayButton.SetValueChangedDelegate(OpenEveryplayButtonDelegate);

		m_recordingStartButton.SetValueChangedDelegate(StartRecordingButtonDelegate);

		m_recordingStopButton.SetValueChangedDelegate(StopRecordingButtonDelegate);

		m_recordedVideoButton.SetValueChangedDelegate(RecordedVideoButtonDelegate);

		// Hidden at wake because this screen has no stopped recording yet to play back.
		m_recordedVideoButton.gameObject.SetActive(false);
	}

	void OnEnable()
	{
		SetRecordingStatus();
	}

	void OpenEveryplayButtonDelegate(IUIObject obj)
	{
		Everyplay.Show();
	}
	
	void StartRecordingButtonDelegate(IUIObject obj)
	{
		Everyplay.StartRecording ();
		IsRecordingStarted = true;
		SetRecordingStatus ();
	}
	
	void StopRecordingButtonDelegate(IUIObject obj)
	{
		// stop the recording
		Everyplay.StopRecording ();
		IsRecordingStarted = false;
		SetRecordingStatus ();

		// Revealed after a stop and then left visible; the sharing dialog opens right after.
		m_recordedVideoButton.gameObject.SetActive (true);

		Everyplay.ShowSharingModal ();
	}
	
	void RecordedVideoButtonDelegate(IUIObject obj)
	{
		Everyplay.PlayLastRecording ();
	}

	public void EnableRecordingOption(bool enable)
	{
		this.gameObject.SetActive (enable);
	}

	/// <summary>
	/// Static so the recording state outlives this screen being disabled and is read again in
	/// OnEnable.
	/// </summary>
	public static bool IsRecordingStarted
	{
		get;set;
	}

	void SetRecordingStatus()
	{
		if (IsRecordingStarted) {
			m_recordingStartButton.gameObject.SetActive (false);
			m_recordingStopButton.gameObject.SetActive (true);
		} else {
			m_recordingStartButton.gameObject.SetActive (true);
			m_recordingStopButton.gameObject.SetActive (false);
		}
	} // SetRecordingStatus()
}
