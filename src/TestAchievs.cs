/*
 * Ten methods, meant to be called from the UI, that each report one achievement as complete
 * through Unity's Social API. Each does nothing unless the local user is authenticated, and its
 * callback ignores whether the report succeeded.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;
using GooglePlayGames;

public class TestAchievs : MonoBehaviour {
  public void a1() {
    if (Social.localUser.authenticated) {
      // The progress value is a percentage, so 100 marks the achievement fully done. The same
      // pattern repeats in every method below.
      Social.ReportProgress("ACHIEVEMENT_ID_1", 100, (bool success) => { });
    }
  }

  public void a2() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_2", 100, (bool success) => { });
    }
  }

  public void a3() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_3", 100, (bool success) => { });
    }
  }

  public void a4() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_4", 100, (bool success) => { });
    }
  }

  public void a5() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_5", 100, (bool success) => { });
    }
  }

  public void a6() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_6", 100, (bool success) => { });
    }
  }

  public void a7() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_7", 100, (bool success) => { });
    }
  }
  public void a8() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_8", 100, (bool success) => { });
    }
  }

  public void a9() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_9", 100, (bool success) => { });
    }
  }

  public void a10() {
    if (Social.localUser.authenticated) {
      Social.ReportProgress("ACHIEVEMENT_ID_10", 100, (bool success) => { });
    }
  }
}
