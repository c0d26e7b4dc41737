/*
 * Declares the option sets for particle value sourcing, velocity bending, transitions, target
 * sorting, turbulence and threading, with every member pinned to an explicit integer.
 */
namespace ParticlePlayground
{
    public enum VALUEMETHOD
	{
		/// <summary>
		/// Zero is the default for an unset enum field, so Constant is what an uninitialised field
		/// holds.
		/// </summary>
		Constant = 0,
		RandomBetweenTwoValues = 1
	};


    public enum  VELOCITYBENDINGTYPEC
    {
        SourcePosition = 0, // Default
        ParticleDeltaPosition = 1
    };

    public enum TRANSITIONTYPEC
    {
        Linear = 0, // Default
        EaseIn = 1,
        EaseOut = 2
    };

    public enum TARGETSORTINGC
    {
        Scrambled = 0, // Default
        Linear = 1,
        Reversed = 2
    };

    public enum TURBULENCETYPE
    {
        None = 0, // Default
        Simplex = 1,
        Perlin = 2
    };

    public enum ThreadMethod
    {
        NoThreads = 0,
        OnePerSystem = 1,    
        [UnityEngine.HideInInspector]    OneForAll = 2,    
        Automatic = 3
    }

    public enum ThreadMethodLocal
    {
        /// <summary>
        /// Inherit takes zero, so each shared member sits one higher than in ThreadMethod:
        /// OnePerSystem is 1 there and 2 here, so a plain integer cast between the two maps to the
        /// wrong member.
        /// </summary>
        Inherit  = 0,
        NoThreads = 1,
        OnePerSystem = 2,
        [UnityEngine.HideInInspector]   OneForAll = 3
    }

    public enum ThreadMethodComponent
    {
        InsideParticleCalculation = 0,
        OnePerSystem = 1,
        [UnityEngine.HideInInspector]  OneForAll = 2
    }
 }
