/*
 * Matches post-processing to the current quality level. Start fetches three effects from the
 * player camera and calls Set 0.2 seconds later, which picks a profile and enables effects for
 * levels 0 to 4. P toggles the post-processing behaviour, and OnDay and OnNight change the ultra
 * profile's reflection distance.
 */
using UnityEngine;
using Colorful;
using UnityEngine.PostProcessing;

public class setGraphics : MonoBehaviour {

    public PostProcessingBehaviour PPB;

    int qualityLevel;

    public PostProcessingProfile lowProfile;
    public PostProcessingProfile highProfile;
    public PostProcessingProfile ultraProfile;

    HBAO_Integrated AO;
    DepthOfFieldScatter DOF;
    AntialiasingAsPostEffect DLAA;

	// Use this for initialization
	void Start ()
    {
        AO = globalVars.PCAM.GetComponent<HBAO_Integrated>();
        DOF = globalVars.PCAM.GetComponent<DepthOfFieldScatter>();
        DLAA = globalVars.PCAM.GetComponent<AntialiasingAsPostEffect>();

        Invoke("Set", 0.2f);
	}

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.P))
        {
            PPB.enabled = !PPB.enabled;
        }
    }

    void Set()
    {
        qualityLevel = QualitySettings.GetQualityLevel();
        print(qualityLevel);
        // Levels 0 and 1 get the low profile with all three camera effects off. Level 2 uses the
        // high profile with only AO on, level 3 enables all three effects, and level 4 also
        // switches to the ultra profile. Any other level changes nothing.
        if (qualityLevel == 0 || qualityLevel == 1)
        {
            PPB.profile = lowProfile;
            DOF.enabled = false;
            DLAA.enabled = false;
            AO.enabled = false;
        }

        if (qualityLevel == 2)
        {
            PPB.profile = highProfile;
            DOF.enabled = false;
            DLAA.enabled = false;
            AO.enabled = true;
        }

        if (qualityLevel == 3)
        {
            PPB.profile = highProfile;
            DOF.enabled = true;
            DLAA.enabled = true;
            AO.enabled = true;
        }

        if (qualityLevel == 4)
        {
            PPB.profile = ultraProfile;
            DOF.enabled = true;
            DLAA.enabled = true;
            AO.enabled = true;
        }
    }

    void OnDay()
    {
        SetReflectionDistance(85);
        print("set ref distance to 85");
    }

    void OnNight()
    {
        SetReflectionDistance(10);
        print("set ref distance to 10");
    }

    public void SetReflectionDistance(float dist)
    {
        // The settings come back as a struct value, so they are edited as a copy and then assigned
        // back; editing the field directly would not reach the profile.
        UnityEngine.PostProcessing.ScreenSpaceReflectionModel.Settings tempSettings = ultraProfile.screenSpaceReflection.settings;

        tempSettings.reflection.maxDistance = dist;

        ultraProfile.screenSpaceReflection.settings = tempSettings;
    }
}
