/*
 * Checks what loading the mod leaves behind. Every registered name is in the pool as an inactive,
 * unsaved prefab, and the content database holds the expected items and icons. Effects stay wired
 * once even when wiring runs again, spawned bases get their team materials and body tuning, and
 * bundle lookups return the objects the weapons point at.
 */
using System.Linq;
using domainClash;
using Landfall.TABS;
using TechnicalItems;
using UnityEngine;
using Xunit;

/// <summary>The start: DomainExpansion as the loader wakes it.</summary>
public class LoadingTests : ModTest
{
    /// <summary>
    /// Each name must come back from the pool under exactly that name; the list mixes item names
    /// with effect and unit base names.
    /// </summary>
    static readonly string[] registered =
    {
        "BIG CLUB TEST", "Black Flash", "Reversal Red", "Toji's punch", "Maki's Polearm", "Fan",
        "Rock Lee's punch", "Hikari's punch", "Lapse Blue", "OFA Punch", "Explosive Punch", "Mahito Punch",
        "Inverted Spear", "Divergent Fist", "Nobara Throw", "Piccolo Throw", "Playful Cloud",
        "Mahito Mallet Left", "Mahito Mallet Right", "The Well's Unknown Abyss", "Nanami's Sword",
        "Jogo Punch", "Kefla Punch", "Domain Expansion: Infinite Void (OLD)",
        "Domain Expansion: Infinite Void", "Domain Expansion: Malevolent Shrine",
        "Domain Expansion: Idle Death Gamble", "Domain Expansion: Self Embodiment Of Perfection", "Toji Kick",
        "Toji Quick Dash", "Toji Weapon Pool", "Maki's Block", "Sand Strike", "Shadow Clone Dodge",
        "Minato Kick", "Ino Mind Switch", "Ino Kick", "Shutter Doors", "Explosive Dash", "Hollow Purple",
        "Adaption", "Dismantle", "Boogie Woogie", "Todo Kick", "Super Sayian", "Flight", "Ki Blast",
        "Ki Punch", "Legendary Super Sayian", "Eraser Cannon", "Ki Punch (Broly)", "Hellzone Grenade",
        "MAX OUTPUT RED", "Rabbit Escape", "Max Elephant", "Overtime", "Fire Barrage", "Jogo Head",
        "Legendary Super Sayian (Kefla)", "Legendary Ki Charge", "Ground Pitch", "Dismantle Block",
        "Yuji Parry", "ROCK TEST", "Red", "Sand", "Blue", "Nail", "Hellzone Shot", "Tounge WIP", "Acid",
        "Toji's Snake", "Inventory Curse", "Sand Gourd", "Mahoraga Parts", "Jogo Eye", "Eff_Mind", "Eff_TFig",
        "Eff_Toji", "Eff_SEOP", "Mahito_Base", "Mahito2_Base_Transform", "Mahoraga", "Piccolo_Base",
        "Jogo_Base", "Mina_Base"
    };

    [Fact]
    public void LoadingRegistersEveryNameInitAdds()
    {
        foreach (string name in registered)
        {
            GameObject pooled = Pooled(name);
            Assert.True(pooled, name);
            Assert.Equal(name, pooled.name);
            // Pooled objects are kept out of play like prefabs: inactive in the hierarchy and
            // flagged DontSave.
            Assert.False(pooled.activeInHierarchy);
            Assert.Equal(HideFlags.DontSave, pooled.hideFlags);
        }
        // Only 70 entries reach the database, fewer than the pooled names above, so not every
        // pooled name becomes an item; two ids are spot-checked and one must be absent.
        Assert.Equal(70, Db.Items.Count);
        Assert.Equal("BIG CLUB TEST", Db.Items[12101010].name);
        Assert.Equal("Acid", Db.Items[72101017].name);
        Assert.False(Db.Items.ContainsKey(85101001));
        Assert.All(Db.Icons.Values, icon => Assert.Equal((64, 64), (icon.texture.width, icon.texture.height)));
    }

    [Fact]
    public void SetEffectsWiresEachEffectOnce()
    {
        // SetEffects runs again after loading has already run it; each Assert.Single shows that a
        // repeat call adds no second component.
        UManager.SetEffects(null);
        Assert.Single(Pooled("Eff_Mind").GetComponents<MindTransfer>());
        Assert.Single(Pooled("Eff_Toji").GetComponents<TojiKnife>());
        IdleTransfiguration transfiguration = Assert.Single(Pooled("Eff_TFig").GetComponents<IdleTransfiguration>());
        Assert.Same(Pooled("Mahito2_Base_Transform"), transfiguration.unitbase);
        // Eff_SEOP's effect prefab is that very IdleTransfiguration, so both pooled effects share
        // one component rather than holding copies.
        Assert.Same(transfiguration, Pooled("Eff_SEOP").GetComponent<AddObjectEffect>().EffectPrefab);
    }

    [Fact]
    public void SpawnedBasesAreDressed()
    {
        Unit blue = Spawn(Pooled("Mahito_Base"), Team.Blue, Vector3.zero);
        Unit red = Spawn(Pooled("Mahito_Base"), Team.Red, Vector3.one);
        Unit transformed = Spawn(Pooled("Mahito2_Base_Transform"), Team.Blue, Vector3.zero);
        // A zero-length frame lets the spawned units finish setting up before their materials and
        // handlers are read.
        Engine.Frame(0f);
        Assert.Equal("Mahito_Blue", blue.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Assert.Equal("Mahito_Red", red.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Assert.Equal(3.5f, blue.GetComponent<PoseHandler>().poseStrength);
        Assert.Equal(1.8f, blue.GetComponent<StepHandler>().stepLength);
        // The transformed base wears the red material even on the blue team.
        Assert.Equal("Mahito_Red", transformed.GetComponentInChildren<Renderer>().sharedMaterial.name);
        Assert.Equal(3f, transformed.GetComponent<Balance>().forceMultiplier);
        Assert.Equal((0.8f, 0.3f), (transformed.data.muscleControl, transformed.data.ragdollControl));
        // A plain Humanoid keeps pose strength 1, so the tuning touches only the mod's bases.
        Assert.Equal(1f, Humanoid().GetComponent<PoseHandler>().poseStrength);
    }

    [Fact]
    public void LookupsFindTheNamesInitRegisters()
    {
        // Assert.Same shows the lookup returns the very object Divergent Fist spawns, not a fresh
        // load.
        Assert.Same(UManager.Utility.LoadBundleGameObject("E_YujiAttack"), Pooled("Divergent Fist").GetComponent<MeleeWeaponSpawn>().objectToSpawn);
        Assert.NotNull(Pooled("Toji Weapon Pool").GetComponent<WeaponPool>());
    }
}
