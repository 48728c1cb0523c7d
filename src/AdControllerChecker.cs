/*
 * Holds ad settings for the scene: four flags that Start sets to True, and four reactive dice that
 * start as null. The dice are filled once the "ads" request answers. Other components find the
 * instance through the static tag finder and subscribe to the dice properties. They see null
 * first, then either a parsed dice or a fallback that returns null, used when the request gives no
 * result or the parsed output lacks a key.
 */
using UniRx;
using UnityEngine;
using UniArchives;

public class AdControllerChecker : MonoBehaviour {
    public static readonly ComponentFinderWithTag<AdControllerChecker> finder = new ComponentFinderWithTag<AdControllerChecker>("AdControllerChecker");
    
    public AdControllerRequest.Result lineStore {
        get {
            return _lineStore;
        }
    }
    AdControllerRequest.Result _lineStore;
    
    public AdControllerRequest.Result wall {
        get {
            return _wall;
        }
    }
    AdControllerRequest.Result _wall;
    
    public AdControllerRequest.Result adIcons {
        get {
            return _adIcons;
        }
    }
    AdControllerRequest.Result _adIcons;

    public AdControllerRequest.Result snsReward {
        get {
            return _snsReward;
        }
    }
    AdControllerRequest.Result _snsReward;

    public IReadOnlyReactiveProperty<IDice<string>> DiceBannerJapanese { get { return diceBannerJa; } }
    public IReadOnlyReactiveProperty<IDice<string>> DiceInterstitialJapanese { get { return diceInterstitialJa; } }
    public IReadOnlyReactiveProperty<IDice<string>> DiceInterstitialEnglish { get { return diceInterstitialEn; } }
    public IReadOnlyReactiveProperty<IDice<string>> DiceVideo { get { return diceVideo; } }

    ReactiveProperty<IDice<string>> diceBannerJa;
    ReactiveProperty<IDice<string>> diceInterstitialJa;
    ReactiveProperty<IDice<string>> diceInterstitialEn;
    ReactiveProperty<IDice<string>> diceVideo;

    /// <summary>
    /// Created in Awake, before Start sends the request, so the callback always has properties to
    /// write to; AddTo ties their disposal to this component.
    /// </summary>
    void Awake() {
        diceBannerJa = new ReactiveProperty<IDice<string>>(null).AddTo(this);
        diceInterstitialJa = new ReactiveProperty<IDice<string>>(null).AddTo(this);
        diceInterstitialEn = new ReactiveProperty<IDice<string>>(null).AddTo(this);
        diceVideo = new ReactiveProperty<IDice<string>>(null).AddTo(this);
    }

    void Start() {
        _lineStore = AdControllerRequest.Result.True;
        _wall = AdControllerRequest.Result.True;
        _adIcons = AdControllerRequest.Result.True;
        _snsReward = AdControllerRequest.Result.True;

        AppAdControllerRapcRequest.Create("ads", result => {
            Debug.Log("RAPC result: " + result);
            if(result != null) {
                // The parsed output is read by key with a fallback, so a missing key yields a dice
                // that returns null for any input instead of leaving the property null.
                var output = NyankoRapcParser.Parse(result);
                diceBannerJa.Value = output.GetValueOrDefault("bj", Dice.Create<string>(_ => null));
                diceInterstitialJa.Value = output.GetValueOrDefault("ij", Dice.Create<string>(_ => null));
                diceInterstitialEn.Value = output.GetValueOrDefault("ie", Dice.Create<string>(_ => null));
                diceVideo.Value = output.GetValueOrDefault("v", Dice.Create<string>(_ => null));
            } else {
                diceBannerJa.Value = Dice.Create<string>(_ => null);
                diceInterstitialJa.Value = Dice.Create<string>(_ => null);
                diceInterstitialEn.Value = Dice.Create<string>(_ => null);
                diceVideo.Value = Dice.Create<string>(_ => null);
            }
        });
    }
}
