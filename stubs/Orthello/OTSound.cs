// Stands in for the audio device behind Orthello's OTSound: it plays nothing, keeps whether it is playing,
// and logs each sound that starts.
using UnityEngine;

public class OTSound
{
	string name;
	public bool isPlaying;

	public OTSound(string name)
	{
		this.name = name;
	}

	public OTSound Volume(float volume)
	{
		return this;
	}

	public OTSound Loop()
	{
		return this;
	}

	public OTSound Idle()
	{
		return this;
	}

	public OTSound Play()
	{
		isPlaying = true;
		Debug.Log("sound: " + name);
		return this;
	}

	public OTSound Stop()
	{
		isPlaying = false;
		return this;
	}
}
