/*
 * Downloads a file from a URL into the app's persistent data folder, polls progress every half
 * second, and hands the saved file to the SDK installer when it completes. A failed download shows
 * a confirm button that hides the panel and runs the optional callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class UIDownLoad : MonoBehaviour
{
	public UILabel m_lab;

	public Transform m_tfEnsure;

	private WebRequestDownloadItem m_item;

	private bool StopDown;

	public void InitView(string url, Action at = null)
	{
		StopDown = false;
		m_item = new WebRequestDownloadItem(url, Application.persistentDataPath);
		Utils.SetActive(m_tfEnsure, false);
		Utils.OnClick(this.m_tfEnsure, delegate
		{
			Utils.SetActive(base.transform, false);
			if (at != null)
			{
				at();
			}
		}, EN_MUSIC_TYPE.MUSIC_001_BUTTON);
		m_lab.text = "TEXT_DOWNLOADAPK_01";
		m_item.StartDownload(delegate(bool result)
		{
			if (!result)
			{
				StopDown = true;
				Utils.SetActive(m_tfEnsure, true);
				m_lab.text = "TEXT_DOWNLOADAPK_02";
			}
		});
		StartCoroutine(DownLoadProcce(m_item));
	}

	/// <summary>
	/// Each poll starts a fresh coroutine until the download finishes or StopDown is set by the
	/// failure callback; e.g. progress 0.437 shows 43.
	/// </summary>
	private IEnumerator DownLoadProcce(WebRequestDownloadItem m_item)
	{
		yield return new WaitForSeconds(0.5f);
		NGUIDebug.Log(" 获取当前下载了的文件大小 " + m_item.GetCurrentLength());
		if (m_item.GetProcess() >= 1f && !StopDown)
		{
			m_lab.text = "TEXT_DOWNLOADAPK_03";
			Utils.SetActive(base.transform, false);
			MonoSingleton<SDKManager>.Instance().InstallApk(m_item.SaveFilePath);
		}
		else if (!StopDown)
		{
			m_lab.text = string.Format(Localization.Get("TEXT_DOWNLOADAPK_04"), (int)(m_item.GetProcess() * 100f));
			StartCoroutine(DownLoadProcce(m_item));
		}
	}
}
