/*
 * Stores a scene name and a path; startLoad and dispose have empty bodies.
 */
using UnityEngine;

public class SceneLoadingData
{
	private string currSceneName;

	private AsyncOperation async;

	private string path;

	public SceneLoadingData(string sceneName, string path)
	{
		currSceneName = sceneName;
		this.path = path;
	}

	public void startLoad()
	{
	}

	public void dispose()
	{
	}
}
