using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Scene controller.
/// </summary>
public class SceneController : GenericSingletonClass<SceneController> { 

	/// <summary>
	/// scenes.
	/// </summary>
	public enum Scene {
		InitScene,
		Loading,
		Title,
		MainGame,
	}

	/// <summary>
	/// The fade panel.
	/// </summary>
	[SerializeField]
	UIPanel fadePanel;

	/// <summary>
	/// if a fade out follows the scene load.
	/// </summary>
	private bool isFadeOut = false;

	/// <summary>
	/// if go next scene.
	/// </summary>
	/// <value><c>true</c> if go next scene; otherwise, <c>false</c>.</value>
	public bool GoNextScene { get; set; }

	/// <summary>
	/// if is preloaded scene.
	/// </summary>
	/// <value><c>true</c> if is preloaded scene; otherwise, <c>false</c>.</value>
	public bool isPreloadedScene { get; set; }

	/// <summary>
	/// The pending scene.
	/// </summary>
	private Scene pendingScene;

	public override void Awake ()
	{
		Debug.Log("SceneController Awake");
		base.Awake ();
	}

	/// <summary>
	/// update fade panel.
	/// </summary>
	/// <param name="value">Value.</param>
	public void UpdateFadePanel(float value) {
		if (fadePanel) {
			fadePanel.alpha = value;
		}
	}

	/// <summary>
	/// finish fade in.
	/// </summary>
	public void FinishFadeIn() {
		// A preloaded scene is already loading, so this only releases activation. Otherwise the
		// pending scene starts loading now.
		if (isPreloadedScene) {
			GoNextScene = true;
			isPreloadedScene = false;
		} else {
			StartCoroutine(StartLoadSceneAsync(pendingScene));
		}
	}

	/// <summary>
	/// Starts the fade in.
	/// </summary>
	/// <param name="fadeOnly">If set to <c>true</c> fade only.</param>
	public void StartFadeIn(bool fadeOnly) {
		// With fadeOnly true, isFadeOut stays false and nothing fades back out. The 0.5 s fade to
		// opaque ends in FinishFadeIn.
		isFadeOut = !fadeOnly;
		LeanTween.value(gameObject, UpdateFadePanel, 0f, 1f, 0.5f).setOnComplete(FinishFadeIn);
	}

	/// <summary>
	/// Starts the fade out.
	/// </summary>
	public void StartFadeOut() {
		LeanTween.value(gameObject, UpdateFadePanel, 1f, 0f, 0.5f);
	}

	/// <summary>
	/// Load the scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void LoadScene(Scene scene) {
		Debug.Log("SceneController LoadScene "+scene);
		// Scene names must match the enum member names.
		SceneManager.LoadScene(scene.ToString());
	}

	/// <summary>
	/// Preloads the scene.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void PreloadScene(Scene scene) {
		isPreloadedScene = true;
		GoNextScene = false;
		StartCoroutine(StartLoadSceneAsync(scene));
	}

	/// <summary>
	/// Loads the scene async.
	/// </summary>
	/// <param name="scene">Scene.</param>
	public void LoadSceneAsync(Scene scene) {
		LoadSceneAsync(scene, false);
	}

	/// <summary>
	/// Loads the scene async.
	/// </summary>
	/// <param name="scene">Scene.</param>
	/// <param name="needFadeInOut">If set to <c>true</c> need fade in out.</param>
	public void LoadSceneAsync(Scene scene, bool needFadeInOut) {
		if (needFadeInOut) {
			pendingScene = scene;
			StartFadeIn(false);
		} else {
			StartCoroutine(StartLoadSceneAsync(scene));
		}
		// Cleared after the load starts, so activation waits until GoNextScene is set again.
		GoNextScene = false;
	}

	/// <summary>
	/// Starts the load scene async.
	/// </summary>
	/// <returns>The load scene async.</returns>
	/// <param name="scene">Scene.</param>
	private IEnumerator StartLoadSceneAsync(Scene scene) {
		var op = SceneManager.LoadSceneAsync(scene.ToString());
		// While allowSceneActivation is false, Unity holds the load at 0.9 and isDone stays false.
		// This loop therefore ends only once GoNextScene turns true.
		while (!op.isDone) {
			op.allowSceneActivation = GoNextScene;
			yield return null;
		}
		while (!GoNextScene) {
			yield return null;
		}	
		op.allowSceneActivation = true;
		// Reset so the next load also waits for its own release.
		GoNextScene = false;
		// Only a fade-in started with fadeOnly false fades out after activation.
		if (isFadeOut) {
			StartFadeOut();
			isPreloadedScene = false;
			isFadeOut = false;
		}
	}
}
