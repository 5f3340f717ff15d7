/*
 * Drives the opening story scene. Pressing S jumps to MainLand through the loading window, and the
 * subtitle, music and analytics helpers each do one step when called.
 */
using System.Collections;
using UnityEngine;
using SGame;

/// <summary>
/// 开场动画播放主脚本
/// 动画切换会通过消息来操作
/// 文字表现会通过特效的事件回调来处理
/// </summary>
public class StoryController : MonoBehaviour
{
	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.S))
		{
			SwitchScene("MainLand");
		}
	}

	/// <summary>
	/// 跳转场景
	/// </summary>
	private void SwitchScene(string name)
	{
		TCoreSystem<SceneMgr>.Instance.LoadSceneWithUI(name, "loading_ui_window");
	}

	/// <summary>
	/// 开始文字表现处理
	/// </summary>
	private void StartToShowWord(int id)
	{
		StartCoroutine(ShowWords(id));
	}

	/// <summary>
	/// 执行文字表现
	/// </summary>
	private IEnumerator ShowWords(int id)
	{
		// The wait in seconds comes from constant entry 11203; a missing entry gives 0, so there
		// is no wait.
		var time = ConstantData.GetValue(11203);
		yield return new WaitForSeconds(time);
		
		var text = TextData.GetText(id);
		// TextData returns a [NO LABEL] marker for unknown ids, so this skip happens only when the
		// table text itself is empty.
		if (!string.IsNullOrEmpty(text))
		{
			TCoreSystem<UISys>.Instance.OpenWindow("Common/zimu_ui_window", true, UILayer.Forground, text);
		}
	}

	private void PlayBGM()
	{
		TCoreSystem<AudioSystem>.Instance.PlayBGM(AudioConstant.BGM_OPENANI);
	}

    private void CountOpenAniBeginEvent()
    {
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.openani_begin);
    }

    private void CountOpenAniFinishEvent()
    {
        AppsFlyerMgr.AFEvent(AppsFlyerEvent.openani_finish);
    }

	private void OnDestroy()
	{
		// Stops pending subtitle coroutines so that none opens a window after this object is
		// destroyed.
		StopAllCoroutines();
	} 
}
