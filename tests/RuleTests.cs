/*
 * Checks the cases the gameplay tests leave open: repeated level results, hits at both ends of the
 * speed range, the direction each kind of detached part flies, and a drag that ends over a part.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the gameplay rests on.</summary>
public class RuleTests : GameTest {

    [Fact]
    public void LevelCompleteKeepsTheBestResultAndCountsOnce() {
        // Only the first LevelComplete counts. Its fail shows Fail, and the later 3-star win
        // neither shows Win nor unlocks level 2. The stored 3 stars and high score of 100 beat the
        // new 1 star and score of 40.
        PlayerPrefs.SetInt("level_1_stars", 3);
        PlayerPrefs.SetInt("HighScore", 100);
        var game = PlayLevelOne(40);
        game.LevelComplete(false, 1);
        game.LevelComplete(true, 3);
        Assert.Equal((3, 100, "100"), (PlayerPrefs.GetInt("level_1_stars"), PlayerPrefs.GetInt("HighScore"), Find<Text>("High Score").text));
        Assert.True(Shown("Fail") && !Shown("Win"));

        Run("click Next");
        Assert.False(Find<Button>("Level 2").interactable);
    }

    [Fact]
    public void SlowHitsLeaveTheMeshAloneAndDentsAreCapped() {
        Load("Game");
        var hood = Find<MeshFilter>("Hood");
        // A hit of 0.4 leaves vertex 4 at z 0, while a hit of 100 stops near 0.5.
        Run("hit Hood 0 0 0.4");
        Assert.Equal(0f, hood.mesh.vertices[4].z);
        Run("hit Hood 0 0 100");
        Assert.InRange(hood.mesh.vertices[4].z, 0.49f, 0.5001f);
    }

    [Fact]
    public void DetachedPartsAreThrownTheWayTheirKindGoes() {
        Load("Game");
        Run("click Crash", "click Explosion", "tap -2 0", "tap 2 0", "tap 0 -2", "tap -2 2", "tap 0 0");
        var thrown = new[] { "Door L", "Door R", "Trunk", "Wheel Gazel", "Migalka" }.Select(n => Find<Rigidbody>(n).velocity);
        Assert.Equal(new[] { "(-10.00, 0.00, 0.00)", "(10.00, 0.00, 0.00)", "(10.00, 0.00, 0.00)", "(0.00, -10.00, 0.00)", "(0.00, 10.00, 0.00)" }, thrown.Select(v => v.ToString()));
    }

    [Fact]
    public void TheEndOfADragIsNoTap() {
        Load("Game");
        Run("click Crash", "tap 0 2", "drag 10");
        Assert.Single(Find<MeshDeformer>("Hood").crushers, c => c.activeSelf);
    }
}
