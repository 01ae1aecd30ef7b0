/*
 * Each player stores itself on Awake in a static field. The static event methods each pass a
 * selector that picks their clip, and Play sends that clip through Source only while a player
 * exists and the profile's audio is on. Callers therefore need no reference to the player.
 */
using System;
using UnityEngine;

/// <summary>
/// Plays one clip per game event while the profile's audio is on. With no instance in the scene the
/// calls do nothing.
/// </summary>
public class AudioPlayer : MonoBehaviour {
	/// <summary>
	/// The player that woke last. A destroyed player compares equal to null, so Play stops once its
	/// object is gone.
	/// </summary>
	static AudioPlayer instance;

	public AudioSource Source;
	public AudioClip TaskSpawnClip;
	public AudioClip TaskExpireClip;
	public AudioClip TaskCompleteClip;
	public AudioClip PathStartCorrectClip;
	public AudioClip PathStartIncorrectClip;
	public AudioClip PathMoveCorrectClip;
	public AudioClip PathMoveIncorrectClip;
	public AudioClip PathEndCorrectClip;
	public AudioClip PathEndIncorrectClip;

	/// <summary>
	/// A player registers only once its object is active in the hierarchy, since only then does
	/// Awake run.
	/// </summary>
	public void Awake () {
		instance = this;
	}

	static void Play (Func<AudioPlayer, AudioClip> clip) {
		if (instance != null && Profile.Instance.Audio) {
			// The selector reads the clip field from the current instance at the moment of
			// playing.
			instance.Source.PlayOneShot(clip(instance));
		}
	}

	public static void TaskSpawn () {
		Play(p => p.TaskSpawnClip);
	}

	public static void TaskExpire () {
		Play(p => p.TaskExpireClip);
	}

	public static void TaskComplete () {
		Play(p => p.TaskCompleteClip);
	}

	public static void PathStartCorrect () {
		Play(p => p.PathStartCorrectClip);
	}

	public static void PathStartIncorrect () {
		Play(p => p.PathStartIncorrectClip);
	}

	public static void PathMoveCorrect () {
		Play(p => p.PathMoveCorrectClip);
	}

	public static void PathMoveIncorrect () {
		Play(p => p.PathMoveIncorrectClip);
	}

	public static void PathEndCorrect () {
		Play(p => p.PathEndCorrectClip);
	}

	public static void PathEndIncorrect () {
		Play(p => p.PathEndIncorrectClip);
	}
}
