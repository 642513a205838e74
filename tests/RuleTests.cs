/*
 * Checks the rules of play by placing prefab copies in line with the ship and running frames, then
 * reading the player's, the spawners' and the board's fields, the printed sounds and the shown
 * HUD. Tests that need a running run call Play, which holds both spawners, so only the copies a
 * test places reach the ship.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The rules of the ship, the pickups, the obstacles and the HUD, through the scene as the host lays it out.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void A_hit_spends_an_extra_halo_then_the_halo_then_health_and_death_checks_the_HUDs_score()
    {
        Play();
        var player = Player;
        var meteor = Obstacles.obstaclePrefabs[0];
        (player.haloProtection, player.haloExtraProtection) = (true, 1);
        Meet(meteor);
        Assert.Equal((0, true, 3), (player.haloExtraProtection, player.haloProtection, player.playerHealth));
        // The second hit takes the halo, and the next two take health from 3 to 1.
        Meet(meteor);
        Meet(meteor);
        Meet(meteor);
        Assert.Equal((false, 1, true), (player.haloProtection, player.playerHealth, player.isAlive));
        // The tenth score is 40, so 40.2 beats it. After death the distance no longer grows.
        Controller.highscores.highscores[9] = 40;
        player.playerCurrentDistance = 40.2f;
        Meet(meteor);
        Run("wait 1");
        Assert.Equal((false, 40.2f), (player.isAlive, player.playerCurrentDistance));
        Assert.True(Controller.gotHighscore);
        Assert.Contains("[sound] meteor impact", Printed());
    }

    [Fact]
    public void Pickups_give_halos_up_to_three_extra_points_and_health_up_to_three()
    {
        var player = Player;
        var powerUps = PowerUps.powerUpPrefabs;
        Meet(powerUps[0]);
        Assert.True(player.haloProtection);
        player.haloProtection = false;
        // Four extra-halo pickups stop at 3 extra points, and they also bring back the halo that
        // was just turned off.
        for (int i = 0; i < 4; i++) Meet(powerUps[1]);
        Assert.Equal((true, 3), (player.haloProtection, player.haloExtraProtection));
        Meet(powerUps[2]);
        Assert.Equal((100f, "+100"), (player.playerCurrentDistance, player.scored.text));
        var pyramid = Meet(powerUps[3]);
        Run("wait 1");
        // 100 from the gem plus 500 from the pyramid.
        Assert.Equal(600f, player.playerCurrentDistance);
        Assert.DoesNotContain(pyramid, Engine.objects);
        player.playerHealth = 2;
        Assert.DoesNotContain(Meet(powerUps[4]), Engine.objects);
        // At 2 health the first star heals to 3. The second, taken at full health, leaves it at 3.
        Meet(powerUps[4]);
        Assert.Equal(3, player.playerHealth);
    }

    [Fact]
    public void A_falling_star_clears_a_meteor_through_the_meteors_own_removal()
    {
        // The counter starts at 1, so reaching 0 shows that the star removed the meteor through
        // the meteor's own removal, which counts it off.
        ObstacleSpawner.globalObstacleCount = 1;
        var meteor = Meet(Obstacles.obstaclePrefabs[0], 30);
        Meet(PowerUps.powerUpPrefabs[4], 30);
        Assert.DoesNotContain(meteor, Engine.objects);
        Assert.Equal(0, ObstacleSpawner.globalObstacleCount);
    }

    [Fact]
    public void A_glass_wall_fades_for_200_points_through_its_opening_and_breaks_into_its_pane()
    {
        var player = Player;
        var wall = Meet(PowerUps.powerUpPrefabs[7], 20);
        var opening = wall.GetComponent<GlassWallScript>().wallGlassOpening.transform;
        // The ship is kept on the opening each frame, for at most 200 frames, until the wall is
        // gone.
        for (int i = 0; i < 200 && Engine.objects.Contains(wall); i++)
        {
            player.transform.position = new Vector3(opening.position.x, opening.position.y, 0);
            Run("wait 0.034");
        }
        Assert.Equal((200f, "+200", 3), (player.playerCurrentDistance, player.scored.text, player.playerHealth));

        // Away from the opening the wall breaks: the whole glass is hidden, the broken pane's
        // renderers show, and one health is lost.
        player.transform.position = Vector3.zero;
        var glass = Meet(PowerUps.powerUpPrefabs[7], 20).GetComponent<GlassWallScript>();
        Run("wait 4");
        Assert.False(glass.wallGlass.gameObject.activeSelf);
        Assert.All(glass.wallGlassBroke.GetComponentsInChildren<Renderer>(), r => Assert.True(r.enabled));
        Assert.Equal(2, player.playerHealth);
    }

    [Fact]
    public void Wormholes_add_one_or_five_or_take_one_between_0_and_6()
    {
        var player = Player;
        Meet(PowerUps.powerUpPrefabs[5]);
        Assert.Equal(1, player.activeWormholes);
        Meet(PowerUps.powerUpPrefabs[6]);
        // 1 + 5 = 6, and one more pickup still gives 6, the cap.
        Meet(PowerUps.powerUpPrefabs[5]);
        Assert.Equal(6, player.activeWormholes);
        Meet(Obstacles.obstaclePrefabs[3]);
        Assert.Equal(5, player.activeWormholes);
        player.activeWormholes = 0;
        // Taking one away at 0 leaves 0.
        Meet(Obstacles.obstaclePrefabs[3]);
        Assert.Equal(0, player.activeWormholes);
    }

    [Fact]
    public void Tilting_steers_by_the_sensitivity_inside_the_play_area()
    {
        Play();
        GameController.sensivity = 2;
        // After 1 s the ship is at (2, -1), the tilt (1, -0.5) times the sensitivity 2. After 10 s
        // more it is held at (8, -5), the edge of the play area.
        Run("tilt 1 -0.5", "wait 1");
        Assert.Equal(2, Player.transform.position.x, 2);
        Assert.Equal(-1, Player.transform.position.y, 2);
        Run("wait 10");
        Assert.Equal((8f, -5f), (Player.transform.position.x, Player.transform.position.y));
    }

    [Fact]
    public void Wormholes_speed_the_distance_up_which_brings_the_achievement_at_500_and_a_galaxy_at_1000()
    {
        Play();
        var player = Player;
        player.activeWormholes = 1;
        Run("wait 1");
        // With one wormhole, the distance grows by 20 to 21 in 1 s.
        Assert.InRange(player.playerCurrentDistance, 20, 21);
        player.playerCurrentDistance = 499;
        Run("wait 1");
        // Crossing 500 reports the achievement exactly once.
        Assert.Single(Regex.Matches(Printed(), "achievement traveled500km"));
        player.playerCurrentDistance = 999;
        Run("wait 0.1");
        // Crossing 1000 holds both spawners. After the portal has run, the next level's skybox is
        // set, the spawners resume and the portal copy is gone.
        Assert.True(Obstacles.pauseSpawning && PowerUps.pauseSpawning);
        Run("wait 8");
        Assert.Equal(("Red Galaxy", 1), (RenderSettings.skybox.name, GameController.currentLevel));
        Assert.False(Obstacles.pauseSpawning || PowerUps.pauseSpawning);
        Assert.Null(GameObject.Find("Galaxy Portal(Clone)"));
    }

    [Fact]
    public void Difficulty_speeds_the_world_up_and_grows_the_meteors()
    {
        Play();
        Player.playerCurrentDistance = 3000;
        Run("wait 0.034");
        // At 3000 the world speed is about 4, and a meteor met then is at least 4.5 across.
        Assert.Equal(4, PlayerController.playerGlobalSpeed, 1);
        var meteor = Meet(Obstacles.obstaclePrefabs[0], 50);
        Assert.True(meteor.transform.localScale.x >= 4.5f);
    }

    [Fact]
    public void Effects_sound_only_with_SFX_on_end_with_their_particles_and_the_wormholes_follows_the_ship()
    {
        GameController.playSFX = false;
        Meet(PowerUps.powerUpPrefabs[2]);
        Assert.DoesNotContain("[sound] space gem", Printed());
        GameController.playSFX = true;
        Meet(PowerUps.powerUpPrefabs[5]);
        Assert.Contains("[sound] wormhole", Printed());
        Player.transform.position = new Vector3(3, 2, 0);
        Run("wait 0.1");
        Assert.Equal(3, GameObject.Find("Wormhole FX(Clone)").transform.position.x);
        Run("wait 1");
        Assert.Null(GameObject.Find("Wormhole FX(Clone)"));
        Assert.Null(GameObject.Find("Space Gem FX(Clone)"));
    }

    [Fact]
    public void Highscores_keep_ten_in_order_and_a_tie_with_the_tenth_is_no_highscore()
    {
        var board = Controller.highscores;
        // Trace: the board starts as 100, 90, …, 10. 10 only ties the tenth and is refused, while
        // 11 passes. 55 goes in after 60, and TIE goes in after the existing 90, so ties rank
        // below older scores. 20 and 10 fall off the end.
        for (int i = 0; i < 10; i++) board.highscores[i] = 100 - 10 * i;
        Assert.False(board.IsHighscore(10));
        Assert.True(board.IsHighscore(11));
        board.AddScore("NEW", 55);
        board.AddScore("TIE", 90);
        Assert.Equal(new[] { 100, 90, 90, 80, 70, 60, 55, 50, 40, 30 }, board.highscores);
        Assert.Equal(new[] { "NAM", "NAM", "TIE", "NAM", "NAM", "NAM", "NEW", "NAM", "NAM", "NAM" }, board.names);
    }

    [Fact]
    public void Spawners_pick_by_weight_and_keep_the_obstacle_cap()
    {
        Obstacles.obstacleChances = new float[] { 0.5f, 0, 0.5f, 0 };
        // With half the weight on index 2, 50 draws are expected to produce it at least once.
        Assert.Contains(Obstacles.obstaclePrefabs[2], Enumerable.Range(0, 50).Select(_ => Obstacles.RandomObstaclePrefab()));
        Obstacles.obstacleChances = new float[] { 0, 0, 1, 0 };
        // The weights need not add up to 1. A single non-zero weight always picks its prefab.
        PowerUps.powerUpChances = new float[] { 0, 0, 0, 0, 0, 2, 0, 0 };
        Assert.Same(Obstacles.obstaclePrefabs[2], Obstacles.RandomObstaclePrefab());
        Assert.Same(PowerUps.powerUpPrefabs[5], PowerUps.RandomPowerUpPrefab());
        Obstacles.maximumObstaclesAtOnce = 2;
        Run("click Start game", "wait 5");
        // Index 2 is the only obstacle with weight, so the cap of 2 shows up as exactly two of its
        // copies after 5 s.
        Assert.Equal(2, Engine.objects.Count(o => o.name == "Volcano Meteor(Clone)"));
        Assert.Equal(2, ObstacleSpawner.globalObstacleCount);
    }

    [Fact]
    public void The_HUD_shows_one_icon_for_health_wormholes_and_extra_halos_and_the_halo_shell_over_health()
    {
        var player = Player;
        (player.playerHealth, player.activeWormholes, player.haloProtection) = (2, 6, true);
        var shown = Shown();
        // Health and wormholes each show as one numbered icon, not one icon per point.
        Assert.Contains("texture Health 2", shown);
        Assert.DoesNotContain("texture Health 3", shown);
        Assert.Contains("texture Wormhole 6", shown);
        Assert.Contains("texture Halo Shell", shown);
        // With the halo on, the halo shell replaces the health shell. Extra halo points replace it
        // in turn with their own shell.
        Assert.DoesNotContain("texture Health Shell", shown);
        player.haloExtraProtection = 2;
        shown = Shown();
        Assert.Contains("texture Extra Halo Shell", shown);
        Assert.Contains("texture Extra Halo 2", shown);
        Assert.DoesNotContain("texture Halo Shell", shown);
    }
}
