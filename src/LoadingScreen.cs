/*
 * Loading overlay that shows an AsyncOperation's progress in a fill bar and a percent label, fades
 * itself in, and rotates translated tips. Show fades in from transparent, ShowInstant appears
 * fully opaque, and ShowNoProgress shows a tip without tracking progress. Update does nothing
 * until a loading operation has been set. All timing uses unscaled time, so the screen still
 * animates when timeScale is zero.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;


public class LoadingScreen : MonoBehaviour {
	public Image fill_bar;
	public Text tip_label;
  public Text percent_label;
	public string[] tips;
	public float fade_time = 1f;
	public float tip_time = 6f;

	private AsyncOperation loading;
	private CanvasGroup group;

	private float cur_fade_time;
	private float cur_tip_time;

	public void Show(AsyncOperation ao)
	{
		loading = ao;
		group = GetComponent<CanvasGroup>();
		group.alpha = 0f;
		cur_fade_time = 0f;
		cur_tip_time = 0f;
		NextTip();
		fill_bar.fillAmount = ao.progress;
		gameObject.SetActive(true);
	}





	/// <summary>
	/// Leaves loading and both timers as they were, so the bar updates only if an earlier Show set
	/// an operation.
	/// </summary>
	public void ShowNoProgress()
	{
		group = GetComponent<CanvasGroup>();
		group.alpha = 1f;
		NextTip();
		gameObject.SetActive(true);
	}

	public void ShowInstant(AsyncOperation ao)
	{
		loading = ao;
		group = GetComponent<CanvasGroup>();
		group.alpha = 1f;
		// Setting the fade timer to its end stops Update from changing the alpha.
		cur_fade_time = fade_time;
		NextTip();
		fill_bar.fillAmount = ao.progress;
		gameObject.SetActive(true);
	}

	void Update()
	{
		if (loading == null)
			return;

		if (cur_fade_time < fade_time) {
			cur_fade_time += Time.unscaledDeltaTime;
			// With fade_time 1, alpha is 0.25 after a quarter second.
			group.alpha = cur_fade_time / fade_time;
		}

		fill_bar.fillAmount = loading.progress;
    // A progress of 0.456 shows "46 %".
    percent_label.text = Mathf.Round(loading.progress*100f).ToString() + " %";

		cur_tip_time += Time.unscaledDeltaTime;
		if (cur_tip_time > tip_time) {
			cur_tip_time = 0f;
			NextTip();
		}
	}

	[ContextMenu("NextTip")]
	public void NextTip()
	{
		// Each entry in tips is a translation key. The integer Random.Range excludes its upper
		// bound, so any index is valid, and the same tip can come up twice in a row.
		tip_label.text = Translator.Translate(tips[Random.Range(0, tips.Length)]);
	}
}
