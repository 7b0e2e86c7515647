/*
 * Drives the weapon from standard input, one frame per line. Each line gives the mouse x and y,
 * and the word "fire" anywhere on it holds the button down. For each line the program prints the
 * weapon's world x and y, its angle, whether its y scale is negative, and how many projectile
 * clones exist. BuildScene must run before Frame, because it sets the weapon field that Frame
 * reads.
 */
using System;
using UnityEngine;

BuildScene();
for (string line; (line = Console.ReadLine()) != null;)
    Console.WriteLine(Frame(line));

public partial class Program
{
    static Transform weapon;

    public static Weapon BuildScene()
    {
        // Clears the object list, so each build (one per test) starts without objects left from an
        // earlier scene.
        Scene.objects = new();
        new GameObject("Player", new RerollManager()) { tag = "Player", transform = { localPosition = new(3, 2) } };
        var script = new Weapon { playerShoot = new("Shoot"), playerCannotShootEvent = new("Cannot_Shoot") };
        weapon = new GameObject("Weapon", script).transform;
        var shootType = new ShootType { cooldown = 0.5f, spread = 10, amount = 2.5f };
        var baseInfo = new Parts.Base { handleAnchor = new(-0.2f, -0.3f), barrelAnchor = new(0.5f, 0.1f), ShootType = shootType };
        script.CreateWeapon(new GameObject("Base", baseInfo) { transform = { localScale = new(0.8f, 0.8f) } },
            new GameObject("Handle", new Parts.Handle { followSpeed = 180 }),
            new GameObject("Barrel", new Parts.Barrel { projectilePrefab = new GameObject("Projectile") }));
        return script;
    }

    public static string Frame(string line)
    {
        var words = line.Split(' ');
        (Input.mousePosition, Input.leftButtonDown) = (new(float.Parse(words[0]), float.Parse(words[1])), words.Contains("fire"));
        Scene.Frame();
        // Counts every projectile clone still in the scene, so this is a running total and not the
        // shots of this frame alone.
        var fired = Scene.objects.Count(o => o.name == "Projectile(Clone)");
        // Gives output such as "3 2 93.6 True 0", which the tests compare word for word.
        return $"{weapon.position.x} {weapon.position.y} {weapon.rotation.angle:0.#} {weapon.localScale.y < 0} {fired}";
    }
}
