/*
 * Each test drives scene props through taps, drags and elapsed time on Host, then checks animator
 * triggers and states, particle flags, sound play counts and transforms. Every test follows the
 * same order: StartPlaying, then build the props and assign the fields their scripts read, then
 * TurnOn. Only after that does it tap or run time. Sounds are counted with Played, so each count
 * is a total since StartPlaying, not a per-step number.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Animals answering taps, the hive's fall, fish and butterflies moving alone, the canoe drag.
/// </summary>
public class AnimalsTests : SceneryTest
{
    /// <summary>
    /// Puts a TapReaction prop at x on the row y = 1, z = -9, and adds the tested component T to
    /// the same GameObject. Tapping that prop therefore reaches both.
    /// </summary>
    private T Tapped<T>(string name, float x) where T : Component, new()
    {
        return Prop<TapReaction>(name, new Vector3(x, 1, -9), 0.8f).gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Degrees between the local rotation and identity, whatever the axis, so 0 means the part is
    /// back at rest.
    /// </summary>
    private static float Angle(Transform transform)
    {
        return Quaternion.Angle(transform.localRotation, Quaternion.identity);
    }

    [Fact]
    public void CrabAndParrotAnswerATapThenWaitTheirCooldown()
    {
        StartPlaying();
        BeachCrab crab = Prop<BeachCrab>("Crab", new Vector3(-1.5f, 1, -9));
        Animator crabAnimator = crab.crabAnimator = crab.gameObject.AddComponent<Animator>();
        crab.sandParticles = Make.Particles("Sand", crab.transform);
        BeachParrot parrot = Prop<BeachParrot>("Parrot", new Vector3(1.5f, 1, -9));
        Animator parrotAnimator = parrot.parrotAnimator = parrot.gameObject.AddComponent<Animator>();
        parrot.parrotFeathers = Make.Particles("Feathers", parrot.transform);
        TurnOn(crab, parrot);

        // Both first taps are taken, so the sand and feather particles are playing.
        Host.Tap(ScreenPoint(crab));
        Host.Tap(ScreenPoint(parrot));
        Assert.True(crab.sandParticles.isPlaying && parrot.parrotFeathers.isPlaying);
        // Two taps were made, yet OnTapSound counts 1 and the parrot has its own beachParrot
        // count.
        Assert.Equal(1, Played(Sounds.OnTapSound));
        Assert.Equal(1, Played(Sounds.beachParrot));
        Host.Run(1.1f);
        Assert.Equal(1, Played(Sounds.treeLeaves));
        // At 1.1 s the crab's trigger list stays at one OnTap, so it is still cooling down. The
        // parrot gets a second Fly, so it takes a tap again by then.
        Host.Tap(ScreenPoint(crab));
        Host.Tap(ScreenPoint(parrot));
        Assert.Equal(new[] { "OnTap" }, crabAnimator.triggers);
        Assert.Equal(new[] { "Fly", "Fly" }, parrotAnimator.triggers);

        Host.Run(2f);
        // At 3.1 s the crab takes a tap again, so its wait ends between 1.1 s and 3.1 s after the
        // first tap.
        Host.Tap(ScreenPoint(crab));
        Assert.Equal(new[] { "OnTap", "OnTap" }, crabAnimator.triggers);
        // No tap happens in these 24 s, so RandomMove shows the crab triggering on its own.
        Host.Run(24f);
        Assert.Contains("RandomMove", crabAnimator.triggers);
    }

    [Fact]
    public void FrogOwlScallopFurinAndSquirrelAnswerATap()
    {
        StartPlaying();
        FrogFeedbackAction frog = Tapped<FrogFeedbackAction>("Frog", -2.4f);
        frog.target = frog.transform;
        OwlFeedbackAction owl = Tapped<OwlFeedbackAction>("Owl", -1.2f);
        owl.owlBody = Make.Object("Body", owl.transform).transform;
        owl.owlEyes = Make.Object("Eyes", owl.owlBody).transform;
        owl.owlFeathers = Make.Particles("Feathers", owl.transform);
        // Lowered so the owl's later tap tests show that the owl sound depends on more than this
        // cooldown.
        owl.GetComponent<TapReaction>().cooldownTime = 0.2f;
        ScallopTapFeedback scallop = Tapped<ScallopTapFeedback>("Scallop", 0);
        scallop.scallopTop = Make.Object("Top", scallop.transform).transform;
        scallop.scallopBottom = Make.Object("Bottom", scallop.transform).transform;
        scallop.particles = Make.Particles("Pearl", scallop.transform);
        FurinTapReaction furin = Tapped<FurinTapReaction>("Furin", 1.2f);
        furin.easeAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
        SquirrelStump stump = Tapped<SquirrelStump>("Stump", 2.4f);
        Animator squirrel = stump.squirrelAnimation = Make.Object("Squirrel", stump.transform).AddComponent<Animator>();
        TurnOn(frog, owl, scallop, furin, stump);

        foreach (Component animal in new Component[] { frog, owl, scallop, furin, stump })
        {
            Host.Tap(ScreenPoint(animal));
        }
        // Measured right after the tap, while the frog is squashed to 1.2 wide and 0.8 high.
        Assert.Equal(new Vector3(1.2f, 0.8f, 1.2f), frog.transform.localScale);
        Assert.Equal(1, Played(Sounds.OnTapSound));
        Assert.True(owl.owlFeathers.isPlaying && scallop.particles.isPlaying && scene.effects.successParticles.isPlaying);
        Assert.Equal(1, Played(Sounds.forestOwlTap));
        Assert.True(squirrel.GetCurrentAnimatorStateInfo(0).IsName("Squirrel_ShowLookAndHide"));
        Assert.Equal(1, Played(Sounds.squirrelCameOut));
        Host.Run(0.1f);
        // Precision 0 compares whole degrees: the furin has swung to about 15 degrees 0.1 s after
        // the tap.
        Assert.Equal(15f, Angle(furin.transform), 0);
        Host.Run(0.2f);
        // At 0.3 s after the tap the scallop's top is opened about 40 degrees.
        Assert.Equal(40f, Angle(scallop.scallopTop), 0);
        // At 0.3 s, past the 0.2 s cooldown, the owl sound count still stays at 1.
        Host.Tap(ScreenPoint(owl));
        Assert.Equal(1, Played(Sounds.forestOwlTap));

        Host.Run(1f);
        // At 1.3 s the furin is back to rest within one decimal.
        Assert.Equal(0f, Angle(furin.transform), 1);
        Host.Tap(ScreenPoint(scallop));
        Host.Tap(ScreenPoint(stump));
        Host.Run(0.3f);
        Assert.Equal(0f, Angle(scallop.scallopTop), 1);
        // A tap while the squirrel is showing sends it to Squirrel_Hide and plays squirrelOnTap.
        Assert.True(squirrel.GetCurrentAnimatorStateInfo(0).IsName("Squirrel_Hide"));
        Assert.Equal(1, Played(Sounds.squirrelOnTap));
        // After 30 s without taps the squirrel comes out by itself, so squirrelCameOut reaches 2.
        Host.Run(30f);
        Assert.True(squirrel.GetCurrentAnimatorStateInfo(0).IsName("Squirrel_ShowLookAndHide"));
        Assert.Equal(2, Played(Sounds.squirrelCameOut));
        // By 31.6 s the owl answers again, giving its second sound.
        Host.Tap(ScreenPoint(owl));
        Assert.Equal(2, Played(Sounds.forestOwlTap));
    }

    [Fact]
    public void HiveFallsOnTheThirdTapAndIsBackFiveSecondsLater()
    {
        StartPlaying();
        ForestHiveFeedbackAction hive = Tapped<ForestHiveFeedbackAction>("Hive", 0);
        hive.target = Make.Object("Nest", hive.transform).transform;
        hive.bees = Make.Particles("Bees", hive.transform);
        TurnOn(hive);

        Vector2 at = ScreenPoint(hive);
        // Two taps 1.1 s apart are not enough: the nest stays at its origin with no bees.
        for (int i = 0; i < 2; i++)
        {
            Host.Tap(at);
            Host.Run(1.1f);
        }
        Assert.Equal(Vector3.zero, hive.target.localPosition);
        Assert.False(hive.bees.isPlaying);
        Host.Tap(at);
        Host.Run(1.1f);
        // The third tap drops the nest to y = -2.4 (to two decimals) within 1.1 s, starts the bees
        // and plays hiveOnFall once.
        Assert.Equal(-2.4f, hive.target.localPosition.y, 2);
        Assert.True(hive.bees.isPlaying);
        Assert.Equal(1, Played(Sounds.hiveOnFall));
        // A tap while the nest is down does not squash it; its scale stays one.
        Host.Tap(at);
        Assert.True(hive.target.localScale == Vector3.one);

        // 1.1 + 4.6 = 5.7 s after the fall tap, the nest is back at its origin and upright.
        Host.Run(4.6f);
        Assert.True(hive.target.localPosition == Vector3.zero);
        Assert.Equal(0f, Angle(hive.target), 1);
        // Once the nest is back, a tap squashes it again, so taps are answered as before the fall.
        Host.Tap(at);
        Assert.Equal(new Vector3(1.2f, 0.8f, 1.2f), hive.target.localScale);
    }

    [Fact]
    public void FishSwimAroundTheShoalCentreAndButterfliesFlapAndBob()
    {
        StartPlaying();
        FishesAI shoal = Make.Inactive("Fishes", ActualLocation.transform).AddComponent<FishesAI>();
        // The Fishes array comes with its length already set, so the loop only fills the slots
        // with new Fish objects.
        for (int i = 0; i < shoal.Fishes.Length; i++)
        {
            shoal.Fishes[i] = Make.Object("Fish" + i, shoal.transform).AddComponent<Fish>();
        }
        // A second shoal with a single fish checks the same bound when there is only one fish.
        FishesAI stray = Make.Inactive("Stray", ActualLocation.transform).AddComponent<FishesAI>();
        stray.Fishes = new[] { Make.Object("Fish", stray.transform).AddComponent<Fish>() };
        Butterflies butterfly = Make.Inactive("Butterfly", ActualLocation.transform).AddComponent<Butterflies>();
        butterfly.WingR = Make.Object("WingR", butterfly.transform).transform;
        butterfly.WingL = Make.Object("WingL", butterfly.transform).transform;
        TurnOn(shoal, stray, butterfly);
        Vector3 start = shoal.Fishes[0].transform.localPosition;
        Quaternion wing = butterfly.WingR.localRotation;
        float height = butterfly.transform.localPosition.y;

        Host.Run(0.5f);
        // After 0.5 s the first fish has left its start.
        Assert.NotEqual(start, shoal.Fishes[0].transform.localPosition);
        Host.Run(20f);
        // Positions are local to each shoal, so after 20.5 s every fish stays within radiusRange +
        // 1 of its shoal's centre.
        Assert.All(shoal.Fishes, f => Assert.True(f.transform.localPosition.magnitude < shoal.radiusRange + 1));
        Assert.True(stray.Fishes[0].transform.localPosition.magnitude < stray.radiusRange + 1);
        // The wing's rotation has changed and the body's height has moved, but the height stays
        // between 0.5 and 1.5.
        Assert.NotEqual(wing, butterfly.WingR.localRotation);
        Assert.NotEqual(height, butterfly.transform.localPosition.y);
        Assert.InRange(butterfly.transform.localPosition.y, 0.5f, 1.5f);
    }

    [Fact]
    public void CanoeFollowsAHorizontalDragWithinItsBanks()
    {
        StartPlaying();
        CanoeTouchInteraction canoe = Prop<CanoeTouchInteraction>("Canoe", new Vector3(0, 0.5f, -9));
        canoe.canoeTransform = canoe.transform;
        TurnOn(canoe);

        Vector2 at = ScreenPoint(canoe);
        // A 400 px drag to the right moves the canoe 2 units in x, i.e. 200 px per unit here, with
        // y kept at 0.5.
        DragAndDrop(at, at + new Vector2(400, 0));
        Assert.Equal(2f, canoe.transform.localPosition.x, 3);
        Assert.Equal(0.5f, canoe.transform.localPosition.y, 3);
        at = ScreenPoint(canoe);
        // At that rate 6000 px to the left would be 30 units, to x = -28. The canoe stops at -12.9
        // instead, which is the bank limit.
        DragAndDrop(at, at - new Vector2(6000, 0));
        Assert.Equal(-12.9f, canoe.transform.localPosition.x, 3);
    }
}
