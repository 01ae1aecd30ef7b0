/*
 * Checks that saved profile fields come back on a reloaded instance, and that a corrupted profile
 * file makes loading warn and start over with full health, audio and the rate prompt.
 */
using System;
using System.IO;
using Configuration;
using UnityEngine;
using Xunit;

public class ProfileTests : TestBase {
	[Fact]
	public void AProfileSurvivesASaveAndAFreshLoadOrStartsAnewWhenItsFileIsBroken () {
		var profile = Profile.Instance;
		var nextHeart = new DateTime(2030, 1, 2, 3, 4, 5);
		profile.LastOpenLevel = 3;
		profile.GlobalHealth = 2;
		profile.UnlimitedGlobalHealth = true;
		profile.Audio = false;
		profile.ShowRateApp = false;
		profile.NextHeartTime = nextHeart;
		profile.Save();

		// Initialize builds a new Instance from the saved file.
		Profile.Initialize();
		var loaded = Profile.Instance;
		Assert.NotSame(profile, loaded);
		Assert.Equal((3, 2, true, false, false, nextHeart),
			(loaded.LastOpenLevel, loaded.GlobalHealth, loaded.UnlimitedGlobalHealth, loaded.Audio, loaded.ShowRateApp, loaded.NextHeartTime));

		File.WriteAllText(Path.Combine(Application.persistentDataPath, "Profile"), "{ broken");
		// Clears the captured text so the warning check sees only what the second Initialize
		// prints.
		Output();
		Profile.Initialize();
		Assert.Contains("warning:", Output());
		Assert.Equal(GameSettings.Instance.MaxGlobalHealth, Profile.Instance.GlobalHealth);
		Assert.True(Profile.Instance.Audio && Profile.Instance.ShowRateApp);
	}
}
