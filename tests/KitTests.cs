/*
 * Drives the shared kits through a game scene set up by GameTest. It covers the store kit's
 * purchase flow and full-version flag, MessageKit's observer lists, the UIController singleton
 * lookup, and how SoundKit reuses AudioSources per channel. Each fact builds the objects it needs
 * and only borrows StartPlaying and the scene fields from the base class.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using ZenraNia;

/// <summary>
/// The rules the jobs rest on: the store kit, messages, singletons and sound channels.
/// </summary>
public class KitTests : GameTest
{
    [Fact]
    public void OnlyAPaidPurchaseOfTheAppsProductUnlocksTheFullVersion()
    {
        StartPlaying();
        int successes = 0;
        scene.gameManager.storeKit.onStorePurchaseSuccess += () => successes++;

        // No store answer has been queued yet, so this tap must neither raise the success event
        // nor unlock the full version.
        scene.gameDelegate.OnBuyFullVersionButtonTap();
        Assert.Equal(0, successes);
        Assert.False(scene.gameManager.appDefinition.isFullVersion);

        // Queues a successful answer. The final count of 2 shows that both of the following
        // purchases succeed.
        Store.AnswerForTests(true, null);
        // A successful purchase of some other product still fires onStorePurchaseSuccess, so the
        // success event alone must not set isFullVersion.
        scene.gameManager.storeKit.BuyProductID("other_product");
        Assert.False(scene.gameManager.appDefinition.isFullVersion);

        scene.gameDelegate.OnBuyFullVersionButtonTap();
        Assert.True(scene.gameManager.appDefinition.isFullVersion);
        Assert.Equal(2, successes);
    }

    [Fact]
    public void MessagesReachTheObserversRegisteredAtPostTime()
    {
        const int message = 990001;
        int first = 0, second = 0;
        Action once = null;
        // once removes itself from inside its own callback, so Post has to cope with the list
        // changing while it runs. Over the two posts, first stays at 1.
        once = () => { first++; MessageKit.RemoveObserver(message, once); };
        Action always = () => second++;

        // Posted before any observer exists, so it must reach nobody and count toward neither
        // counter.
        MessageKit.Post(message);
        MessageKit.AddObserver(message, once);
        MessageKit.AddObserver(message, always);
        MessageKit.Post(message);
        MessageKit.Post(message);
        Assert.Equal(1, first);
        Assert.Equal(2, second);

        MessageKit.RemoveObserver(message, always);
        // Removing the same observer a second time must do nothing harmful. The later Post then
        // reaches no one, and second stays at 2.
        MessageKit.RemoveObserver(message, always);
        MessageKit.Post(message);
        Assert.Equal(2, second);
    }

    [Fact]
    public void SingletonFindsTheNextInstanceAfterTheOldOneIsDestroyed()
    {
        UIController first = new GameObject("UI").AddComponent<UIController>();
        Assert.Same(first, UIController.instance);

        UnityEngine.Object.Destroy(first.gameObject);
        // Uses == instead of Assert.Null so that UnityEngine.Object's equality decides, which
        // treats a destroyed object as null.
        Assert.True(UIController.instance == null);

        UIController second = new GameObject("UI2").AddComponent<UIController>();
        Assert.Same(second, UIController.instance);
    }

    [Fact]
    public void MusicAndVoiceReuseTheirSourceWhileEffectsTakeAFreeOne()
    {
        SoundKit kit = new GameObject("Sound").AddComponent<SoundKit>();
        AudioClip a = new AudioClip("A"), b = new AudioClip("B");

        AudioSource music = kit.PlayClip(a, SoundKitChannel.MUSIC_CHANNEL);
        music.loop = true;
        music.volume = 0.5f;
        // Replaying on the music channel hands back the same source and resets it. The loop flag
        // goes back to false and the volume back to 1, dropping the 0.5 set above.
        Assert.Same(music, kit.PlayClip(b, SoundKitChannel.MUSIC_CHANNEL));
        Assert.Same(b, music.clip);
        Assert.False(music.loop);
        Assert.Equal(1f, music.volume);

        AudioSource voice = kit.PlayClip(a, SoundKitChannel.VOICE_CHANNEL);
        // Voice keeps its own source, separate from music, and reuses it on the next voice clip
        // just as music does.
        Assert.NotSame(music, voice);
        Assert.Same(voice, kit.PlayClip(b, SoundKitChannel.VOICE_CHANNEL));

        music.Stop();
        // The music source is stopped, yet effects still never take it. They pick a source that is
        // not playing and is not bound to a channel.
        AudioSource effect = kit.PlayClip(a);
        AudioSource other = kit.PlayClip(b);
        Assert.NotSame(music, effect);
        Assert.NotSame(effect, other);
        Assert.True(effect.isPlaying && other.isPlaying);

        effect.Stop();
        // A stopped effect source is taken again. That leaves four sources in all: music, voice
        // and two effect sources.
        Assert.Same(effect, kit.PlayClip(b));
        Assert.Equal(4, kit.GetComponents<AudioSource>().Length);
    }
}
