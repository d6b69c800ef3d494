/*
 * Plays the Showcase scene and checks how keys, idle time, orbit buttons, animation buttons and
 * the weapon toggle drive the character and the GUI. Keys and frames go through StandIn, which
 * also records the GUI labels drawn, and the Animator parameters and component states are read
 * after each scripted step.
 */
using UnityEngine;
using Xunit;

public class ShowcaseTests : Play
{
    static Animator CharacterAnimator { get { return Obj("Character").GetComponent<Animator>(); } }

    [Fact]
    public void KeysSetTheLocomotionParameters()
    {
        Start("Showcase");
        Animator anim = CharacterAnimator;
        Assert.Contains("Movement: W A S D", StandIn.Drawn);
        // Holding W, A and LeftShift gives full Speed, a Direction of -1 and, after 0.08 s, a Run
        // value of 0.25.
        Run("key W A LeftShift", "wait 0.08");
        Assert.Equal(1f, anim.GetFloat("Speed"));
        Assert.Equal(-1f, anim.GetFloat("Direction"));
        Assert.Equal(0.25f, anim.GetFloat("Run"), 3);
        Run("key Q Alpha3", "wait 0.02");
        Assert.Equal(1, anim.GetInteger("BoxInt"));
        Assert.Equal(3, anim.GetInteger("AttackInt"));
        // Sending Q alone releases Alpha3, so AttackInt drops back to 0.
        Run("key Q");
        Assert.Equal(0, anim.GetInteger("AttackInt"));
        Run("key E", "wait 0.08", "key");
        Assert.Equal(0, anim.GetInteger("MMAInt"));

        // Keys let go in a frame without a physics step, as at a high frame rate.
        Run("key E Alpha2");
        // Two short frames follow each release so the cleared value is read after the input is
        // handled.
        StandIn.ReleaseKey(KeyCode.Alpha2);
        StandIn.RunFrame(0.01f);
        StandIn.RunFrame(0.01f);
        Assert.Equal(0, anim.GetInteger("AttackInt"));
        StandIn.ReleaseKey(KeyCode.E);
        StandIn.RunFrame(0.01f);
        StandIn.RunFrame(0.01f);
        Assert.Equal(0, anim.GetInteger("MMAInt"));
    }

    [Fact]
    public void IdleTooLongSwitchesTheIdleAnimation()
    {
        Start("Showcase");
        // After 5.2 s of idling, IdleSwitcher reaches 2. Once the Walk state is playing,
        // IdleCounter stays at 0 while IdleSwitcher keeps its value.
        Run("wait 5.2");
        Assert.Equal(2, CharacterAnimator.GetInteger("IdleSwitcher"));
        CharacterAnimator.Play("Walk");
        Run("wait 5.2");
        Assert.Equal(2, CharacterAnimator.GetInteger("IdleSwitcher"));
        Assert.Equal(0f, CharacterAnimator.GetFloat("IdleCounter"));
    }

    [Fact]
    public void OrbitTurnsAroundTheTargetAndButtonsChangeItsSpeed()
    {
        Start("Showcase");
        Transform orbit = Obj("Orbit").transform;
        Run("wait 1");
        // After one second the orbit stays 5 units from the origin and above a height of 0.3.
        Assert.Equal(5f, orbit.position.magnitude, 3);
        Assert.True(orbit.position.y > 0.3f);
        // Two speed-ups give 15 and one speed-down gives 10, which fits steps of 5 from a start of
        // 5.
        Run("press SpeedUp OnMouseUp", "press SpeedUp OnMouseUp");
        Assert.Equal(15f, Get<Rotate>().RotationFactor);
        Run("press SpeedDown OnMouseUp");
        Assert.Equal(10f, Get<Rotate>().RotationFactor);
    }

    [Fact]
    public void AnimationButtonsPlayAndMarkTheChosenOne()
    {
        Start("Showcase");
        Run("press PlayWave OnMouseUp");
        Assert.True(Get<Animation>().IsPlaying("Wave"));
        GUIText punch = Obj("AnimPunch").GetComponent<GUIText>();
        GUIText kick = Obj("AnimKick").GetComponent<GUIText>();
        // Each animation button sets its own AnimNum and turns only its own label bold, so the one
        // chosen before goes back to normal.
        Run("press AnimPunch OnMouseUp");
        Assert.Equal(1, CharacterAnimator.GetInteger("AnimNum"));
        Assert.Equal(FontStyle.Bold, punch.fontStyle);
        Run("press AnimKick OnMouseUp");
        Assert.Equal(2, CharacterAnimator.GetInteger("AnimNum"));
        Assert.Equal(FontStyle.Normal, punch.fontStyle);
        Assert.Equal(FontStyle.Bold, kick.fontStyle);
    }

    [Fact]
    public void WeaponSwitchSwapsWeaponsAndButton()
    {
        Start("Showcase");
        SwitchWeapon weapons = Get<SwitchWeapon>();
        GUITexture button = Obj("WeaponButton").GetComponent<GUITexture>();
        Assert.True(weapons.weapon1.activeSelf);
        Assert.False(weapons.weapon2.activeSelf);
        Assert.Same(weapons.button1, button.texture);
        // Each press flips which weapon is active and shows the matching button texture, so two
        // presses restore the first weapon.
        Run("press SwitchWeapon OnMouseUp");
        Assert.True(weapons.weapon2.activeSelf);
        Assert.False(weapons.weapon1.activeSelf);
        Assert.Same(weapons.button2, button.texture);
        Run("press SwitchWeapon OnMouseUp");
        Assert.True(weapons.weapon1.activeSelf);
    }

    [Fact]
    public void BackButtonShowsOutsideTheFirstSceneAndReturnsToIt()
    {
        Start();
        // The Back label is not drawn in the first scene and appears once Showcase is loaded.
        // Pressing it reloads StageInGame, removes the Showcase objects and leaves exactly one
        // back-button component.
        Assert.DoesNotContain("[Back]", StandIn.Drawn);
        Run("load Showcase");
        Assert.Contains("[Back]", StandIn.Drawn);
        Run("gui Back", "wait 0.1");
        Assert.Equal("StageInGame", Application.loadedLevelName);
        Assert.NotNull(Get<GameController>());
        Assert.Null(Obj("Orbit"));
        Assert.Single(Object.FindObjectsOfType<WP8NativePreviewBackButton>());
    }
}
