/*
 * Each test gets a fresh scene from the field initializer. The tests then drive Program.Frame or
 * read clone transforms and compare them with fixed numbers.
 */
using UnityEngine;
using Xunit;

public class WeaponTests
{
    readonly Weapon weapon = Program.BuildScene();

    [Fact]
    public void CreateWeaponPutsThePartsAtTheBaseAnchors()
    {
        // The handle and barrel clones are expected at the base clone's (0.8, 0) plus their
        // anchors, not scaled by the base's 0.8.
        Assert.Equal([new(0.8f, 0), new(0.8f - 0.2f, -0.3f), new(0.8f + 0.5f, 0.1f), new(0.8f, 0), new Vector3(0.8f * 1.3f, 0)],
            Scene.objects.Where(o => o.name.EndsWith("(Clone)")).Select(o => o.transform.position));
        Assert.True(weapon.firstWeaponBuild);
    }

    [Fact]
    public void UpdateStandsOnThePlayerAndTurnsTowardTheMouse() =>
        Assert.Equal("3 2 93.6 True 0", Enumerable.Range(0, 26).Select(i => Program.Frame("-100 3")).ToList()[^1]);

    [Theory]
    [InlineData(false, "1112223")]
    [InlineData(true, "0000000")]
    public void AClickFiresABurstAfterTheCooldownUnlessRolling(bool rolling, string fired)
    {
        MonoBehaviour.FindObjectOfType<RerollManager>().isRolling = rolling;
        // Clicks land on frames 0 and 30. The first 30 frames are expected to print zero, and the
        // last seven carry the running count.
        var counts = Enumerable.Range(0, 37).Select(i => Program.Frame(i % 30 == 0 ? "100 2 fire" : "100 2")[^1]);
        Assert.Equal(new string('0', 30) + fired, string.Concat(counts));
    }
}
