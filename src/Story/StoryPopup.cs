/*
 * Shows the story container, then runs the optional callback after duration seconds. The container
 * stays shown, and the wait stops if this object is deactivated.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Story
{
	public class StoryPopup : MonoBehaviour
	{
		[SerializeField] private GameObject    storyContainer;
		[SerializeField] private float                duration;

		public void Play(Action callback)
		{
			storyContainer.SetActive(true);
			StartCoroutine(DelayCallback(callback));
		}

		private IEnumerator DelayCallback(Action callback)
		{
			yield return new WaitForSeconds(duration);

			if (callback != null)
			{
				callback();
			}
		}
	}
}
