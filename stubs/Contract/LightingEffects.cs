// Stand-in for the background service's Contract.LightingEffectsLib library (lighting effects, lightpacs).
namespace Contract.LightingEffectsLib
{
    public class LightingEffects { }
    public class LightingEffectsClient { }
}
