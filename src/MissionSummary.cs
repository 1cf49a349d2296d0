/*
 * Builds and caches a fixed catalogue of missions. Each entry ties a scenario index and a mission
 * index to a ChallengerScenario, an RW_Weather, an aircraft string, a localized title and two
 * completion flags stored in PlayerPrefs. getAllMissions builds the whole list on its first call
 * and returns that same list afterwards; getMission and getMissions filter it. ResetAll drops the
 * list, so the next call rebuilds every entry and rereads the stored flags and titles. SaveSuccess
 * and SaveTry update both the instance and PlayerPrefs, so the cached objects and the stored
 * progress stay in step.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// One mission entry; both constructors are private, so instances exist only inside the list that
/// getAllMissions builds.
/// </summary>
public class MissionSummary
{
    /// <summary>
    /// Scenario group index. Together with missionIndex it forms the pair that getMission matches
    /// and the first two-digit half of missionId. The catalogue uses groups 0, 1, 2, 3, 5 and 6,
    /// with no group 4.
    /// </summary>
    public int scenarioIndex;
    /// <summary>
    /// Position within the group. Every group in the catalogue fills 0 through 5, so each group
    /// holds six missions.
    /// </summary>
    public int missionIndex;
    /// <summary>
    /// Used by the entries of groups 0 to 3, which pass no aircraft; it forwards to Init with
    /// "R340" as the aircraft string.
    /// </summary>
    private MissionSummary( int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition ) {
        this.Init( _scenarioIndex, _missionIndex, _scenario, _weatherCondition, "R340" );
    }
    /// <summary>
    /// Used by groups 5 and 6, which pass "RU145" and "RN123" respectively; the string is stored as
    /// given.
    /// </summary>
    private MissionSummary( int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition, string _aircraft ) {
        this.Init( _scenarioIndex, _missionIndex, _scenario, _weatherCondition, _aircraft );
    }

    /// <summary>
    /// Fills every field from the arguments, in an order that matters. missionId must exist before
    /// the keys are built, the keys must exist before the PlayerPrefs reads, and scenario must be
    /// stored before the airport lookup, which reads scenario.airportIdent, so a null _scenario
    /// throws a NullReferenceException here.
    /// </summary>
    private void Init( int _scenarioIndex, int _missionIndex, ChallengerScenario _scenario, RW_Weather _weatherCondition, string _aircraft ) {
        // The indexes are stored before missionId is formatted from these fields rather than from
        // the parameters.
        this.scenarioIndex = _scenarioIndex;
        this.missionIndex = _missionIndex;
        this.scenario = _scenario;
        this.weatherCondition = _weatherCondition;
        // The 00 format pads each index to at least two digits, e.g. scenario 2, mission 3 gives
        // "0203"; an index of 100 or more prints in full, which makes the id longer than four
        // characters.
        this.missionId    = string.Format( "{0:00}{1:00}", scenarioIndex, missionIndex );
        // For scenario 2, mission 3 this gives "el_mission_0203"; the two keys below append
        // suffixes to it, so each distinct missionId gets its own pair of stored flags.
        this.key          = "el_mission_" + missionId;
        // E.g. "el_mission_0203_Success"; SaveSuccess writes 1 here.
        this.keySuccess   = key + "_Success";
        // The stored name repeats the word key inside it, e.g.
        // "el_mission_0203_keyTriedAlmostOne"; changing the suffix would stop the flags already
        // saved under this name from being read.
        this.keyTriedAlmostOne = key + "_keyTriedAlmostOne";
        // GetInt returns the default 0 when the key was never written, so a fresh install reads
        // false. Only a stored value of exactly 1 counts as true; any other integer also reads
        // false.
        this.success      = PlayerPrefs.GetInt( keySuccess, 0 ) == 1;
        // Same rule as success: a missing key or any value other than 1 reads as false.
        this.triedAlmostOne   = PlayerPrefs.GetInt( keyTriedAlmostOne, 0) == 1;
        // The title key is built from missionId without the "el_" prefix, e.g.
        // "mission0203_title". The text is fetched once, here, so a later change of the active
        // localization shows only after ResetAll and a rebuild.
        this.missionDescription = Localization.Get( string.Format( "mission{0}_title", missionId ) );
        // Resolved once per instance at construction; several missions share an ident, and each
        // does its own lookup. What comes back for an ident it does not know depends on
        // RW_Main.getAirport.
        this.airport      = RW_Main.getAirport( scenario.airportIdent );
        // Overwrites the field initializer with the constructor's value, so the aircraft always
        // comes from the constructor path.
        this.aircraft = _aircraft;
    }


    /// <summary>
    /// The airport found through the scenario's airportIdent during Init.
    /// </summary>
    public RW_Airport airport;
    /// <summary>
    /// Both constructors go through Init, which assigns this field, so every instance ends up with
    /// the value its constructor passed on rather than with this initializer.
    /// </summary>
    public string aircraft = "R340";
    /// <summary>
    /// Stored as passed. Each catalogue entry builds its own scenario inline, so no two missions
    /// share a ChallengerScenario object.
    /// </summary>
    public ChallengerScenario scenario;
    /// <summary>
    /// Stored as passed; like the scenario, each entry builds its own RW_Weather.
    /// </summary>
    public RW_Weather weatherCondition;
    /// <summary>
    /// Four characters for indexes 0 to 99, e.g. "0502". getMission formats the same pattern for
    /// its error message.
    /// </summary>
    public string missionId;
    /// <summary>
    /// Base of the PlayerPrefs keys; the stored flags live only under the two derived keys below.
    /// </summary>
    public string key;
    /// <summary>
    /// Read in Init and written by SaveSuccess.
    /// </summary>
    public string keySuccess;
    /// <summary>
    /// Read in Init and written by both SaveSuccess and SaveTry.
    /// </summary>
    public string keyTriedAlmostOne;
    /// <summary>
    /// Holds the localized string fetched with the "mission{missionId}_title" key at construction.
    /// </summary>
    public string missionDescription;

    /// <summary>
    /// True once SaveSuccess has run for this mission, in this session or an earlier one. No method
    /// here sets it back to false.
    /// </summary>
    public bool success;
    /// <summary>
    /// Set by both SaveTry and SaveSuccess, so it is true whenever success was set through this
    /// class.
    /// </summary>
    public bool triedAlmostOne;

    /// <summary>
    /// Null means the list has not been built; getAllMissions fills it and ResetAll clears it.
    /// Every caller receives this same list object, so an entry added or removed by one caller is
    /// seen by all later callers.
    /// </summary>
    private static List<MissionSummary> missionsCache = null;

    /// <summary>
    /// Drops only the reference. Instances already held by callers keep their field values and are
    /// not part of the list that the next getAllMissions builds; SaveSuccess and SaveTry on them
    /// still write to PlayerPrefs, so a rebuild reads those flags back.
    /// </summary>
    public static void ResetAll() {
        // The next getAllMissions call rebuilds all entries, which rereads PlayerPrefs, the
        // localized titles and the airport lookups.
        missionsCache = null;
    }

    /// <summary>
    /// On the first call it builds 36 entries, six per group for groups 0, 1, 2, 3, 5 and 6, in
    /// ascending group and then mission order. Every later call until ResetAll returns the same
    /// list without reading PlayerPrefs again.
    /// </summary>
    public static List< MissionSummary > getAllMissions() {
        

        //Do not return the cache if missionsCache is null
        if( missionsCache != null ) {
            // Callers get the shared list itself, not a copy.
            return missionsCache;
        }

        // Each entry below passes its group and mission index, a ChallengerScenario (airport
        // ident, a flag, a ChallengerRelativePosition) and an RW_Weather whose airportIdent
        // repeats the scenario's ident, with cloudBase_ft 3000 throughout. Entries with
        // isRelational false pass zeros for the other position values, except the first mission of
        // group 6. Only groups 5 and 6 pass an aircraft string. Entries 10 and 22 call a
        // positional RW_Weather overload with an extra System.DateTime argument. Each new entry
        // needs a unique index pair, because getMission returns the first match.
        missionsCache = new List<MissionSummary>();

        //00
        missionsCache.Add(
            new MissionSummary(
                0,
                0,
                new ChallengerScenario(
                    "LICJ",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 16500f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: -700f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 4.9f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0,
                    wind_angle: 0,
                    airportIdent: "LICJ",
                    _day_time_type: 0
                )
            )
        );

        //01
        missionsCache.Add(
            new MissionSummary(
                0,
                1,
                new ChallengerScenario(
                    "LICJ",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 6.5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 0,
                    wind_angle: 0,
                    airportIdent: "LICJ",
                    _day_time_type: 0
                )
            )
        );

        //02
        missionsCache.Add(
            new MissionSummary(
                0,
                2,
                new ChallengerScenario(
                    "TNCM",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 11f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "TNCM",
                    _day_time_type: 0
                )
            )
        );

        //03
        missionsCache.Add(
            new MissionSummary(
                0,
                3,
                new ChallengerScenario(
                    "TNCM",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 9f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 3f,
                    wind_angle: 0f,
                    airportIdent: "TNCM",
                    _day_time_type: 0
                )
            )
        );

        //04
        missionsCache.Add(
            new MissionSummary(
                0,
                4,
                new ChallengerScenario(
                    "LXGB",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 2,
                    wind_angle: 0f,
                    airportIdent: "LXGB",
                    _day_time_type: 0
                )
            )
        );

        //05
        missionsCache.Add(
            new MissionSummary(
                0,
                5,
                new ChallengerScenario(
                    "EGBB",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7f,
                    weatherType: RW_WeatherType.Rain,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 7f,
                    wind_angle: 0f,
                    airportIdent: "EGBB",
                    _day_time_type: 1
                )
            )
        );


        //10
        missionsCache.Add(
            new MissionSummary(
                1,
                0,
                new ChallengerScenario(
                    "ENBO",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    4f,
                    RW_WeatherType.Snow,
                    RW_CloudType.Overcast,
                    3000f,
                    7f,
                    0f,
                    "ENBO",
                    0,
                    new System.DateTime( 2015, 2, 12 )
                )
            )
        );
        //11
        missionsCache.Add(
            new MissionSummary(
                1,
                1,
                new ChallengerScenario(
                    "ENBO",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7.3f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Broken,
                    cloudBase_ft: 3000f,
                    wind_knots: 1f,
                    wind_angle: 11f,
                    airportIdent: "ENBO",
                    _day_time_type: 0
                )
            )
        );
        //12
        missionsCache.Add(
            new MissionSummary(
                1,
                2,
                new ChallengerScenario(
                    "VTBD",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 1f,
                    wind_angle: 349f,
                    airportIdent: "VTBD",
                    _day_time_type: 0
                )
            )
        );
        //13
        missionsCache.Add(
            new MissionSummary(
                1,
                3,
                new ChallengerScenario(
                    "VTBD",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 9f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 1f,
                    wind_angle: 9f,
                    airportIdent: "VTBD",
                    _day_time_type: 0
                )
            )
        );
        //14
        missionsCache.Add(
            new MissionSummary(
                1,
                4,
                new ChallengerScenario(
                    "VRMM",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 1f,
                    wind_angle: 354f,
                    airportIdent: "VRMM",
                    _day_time_type: 0
                )
            )
        );
        //15
        missionsCache.Add(
            new MissionSummary(
                1,
                5,
                new ChallengerScenario(
                    "VRMM",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 17f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 1f,
                    wind_angle: 270f,
                    airportIdent: "VRMM",
                    _day_time_type: 0
                )
            )
        );

        //20
        missionsCache.Add(
            new MissionSummary(
                2,
                0,
                new ChallengerScenario(
                    "OEJN",
                    true,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 18000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 13f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "OEJN",
                    _day_time_type: 0
                )
            )
        );
        //21
        missionsCache.Add(
            new MissionSummary(
                2,
                1,
                new ChallengerScenario(
                    "OEJN",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 4000f,
                        angle_DeltaToFollow: 180f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "OEJN",
                    _day_time_type: 0
                )
            )
        );
        //22
        missionsCache.Add(
            new MissionSummary(
                2,
                2,
                new ChallengerScenario(
                    "ENBO",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: -15f,
                        range: 10000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    23f,
                    RW_WeatherType.Snow,
                    RW_CloudType.Overcast,
                    3000f,
                    0f,
                    0f,
                    "ENBO",
                    0,
                    new System.DateTime( 2015, 1, 1 )
                )
            )
        );
        //23
        missionsCache.Add(
            new MissionSummary(
                2,
                3,
                new ChallengerScenario(
                    "SPIM",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 17000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )	
                ),
                new RW_Weather(
                    initialAirportLatitude: 2f,
                    weatherType: RW_WeatherType.Rain,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "SPIM",
                    _day_time_type: 2
                )
            )
        );
        //24
        missionsCache.Add(
            new MissionSummary(
                2,
                4,
                new ChallengerScenario(
                    "RJBB",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 6f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "RJBB",
                    _day_time_type: 0
                )
            )
        );
        //25
        missionsCache.Add(
            new MissionSummary(
                2,
                5,
                new ChallengerScenario(
                    "RJBB",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 16f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "RJBB",
                    _day_time_type: 0
                )
            )
        );


        //30
        missionsCache.Add(
            new MissionSummary(
                3,
                0,
                new ChallengerScenario(
                    "HKJK",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 30f,
                        range: 15000f,
                        angle_DeltaToFollow: 30f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Scattered,
                    cloudBase_ft: 3000f,
                    wind_knots: 15f,
                    wind_angle: 90f,
                    airportIdent: "HKJK",
                    _day_time_type: 0
                )
            )
        );
        //31
        missionsCache.Add(
            new MissionSummary(
                3,
                1,
                new ChallengerScenario(
                    "HKJK",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 23f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "HKJK",
                    _day_time_type: 0
                )
            )
        );
        //32
        missionsCache.Add(
            new MissionSummary(
                3,
                2,
                new ChallengerScenario(
                    "LEPA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 8000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "LEPA",
                    _day_time_type: 0
                )
            )
        );
        //33
        missionsCache.Add(
            new MissionSummary(
                3,
                3,
                new ChallengerScenario(
                    "KLAS",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 2000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 9000f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 15f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "KLAS",
                    _day_time_type: 0
                )
            )
        );
        //34
        missionsCache.Add(
            new MissionSummary(
                3,
                4,
                new ChallengerScenario(
                    "VHHH",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 30f,
                        range: 13500f,
                        angle_DeltaToFollow: 30f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 6f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "VHHH",
                    _day_time_type: 0
                )
            )
        );
        //35
        missionsCache.Add(
            new MissionSummary(
                3,
                5,
                new ChallengerScenario(
                    "LEPA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 35f,
                        range: 13000f,
                        angle_DeltaToFollow: 20f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 19f,
                    weatherType: RW_WeatherType.Fog,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "LEPA",
                    _day_time_type: 0
                )
            )
        );



        //50
        missionsCache.Add(
            new MissionSummary(
                5,
                0,
                new ChallengerScenario(
                    "EPWA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0,
                        range: 0,
                        angle_DeltaToFollow: 0,
                        range_heightDiff: 0
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 10f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 90f,
                    airportIdent: "EPWA",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );

        //51
        missionsCache.Add(
            new MissionSummary(
                5,
                1,
                new ChallengerScenario(
                    "KSEA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 35f,
                        range: 30000f,
                        angle_DeltaToFollow:45f,
                        range_heightDiff: 6500f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 6f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "KSEA",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );

        //52
        missionsCache.Add(
            new MissionSummary(
                5,
                2,
                new ChallengerScenario(
                    "KSEA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 16.5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "KSEA",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );

        //53
        missionsCache.Add(
            new MissionSummary(
                5,
                3,
                new ChallengerScenario(
                    "LFMN",
                    true,	
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: -34f,
                        range: 16000f,
                        angle_DeltaToFollow:338f,
                        range_heightDiff: 1500f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 15f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "LFMN",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );

        //54
        missionsCache.Add(
            new MissionSummary(
                5,
                4,
                new ChallengerScenario(
                    "LFMN",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
               new RW_Weather(
                    initialAirportLatitude: 23f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 10f,
                    wind_angle: 80f,
                    airportIdent: "LFMN",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );

        //55
        missionsCache.Add(
            new MissionSummary(
                5,
                5,
                new ChallengerScenario(
                    "LXGB",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 35f,
                        range: 13000f,
                        angle_DeltaToFollow: 20f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 14f,
                    weatherType: RW_WeatherType.Fog,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 0,
                    wind_angle: 0f,
                    airportIdent: "LXGB",
                    _day_time_type: 0
                ),
                "RU145"
            )
        );


        //60
        missionsCache.Add(
            new MissionSummary(
                6,
                0,
                new ChallengerScenario(
                    "OOMS",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 186.3f,
                        range: 2783.31f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 6.5f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 7f,
                    wind_angle: 90f,
                    airportIdent: "OOMS",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );

        //61
        missionsCache.Add(
            new MissionSummary(
                6,
                1,
                new ChallengerScenario(
                    "MIZONE4",
                    true,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 45f,
                        range: 15000f,
                        angle_DeltaToFollow: 150f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 7f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 7f,
                    wind_angle: 88f,
                    airportIdent: "MIZONE4",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );

        //62
        missionsCache.Add(
            new MissionSummary(
                6,
                2,
                new ChallengerScenario(
                    "KSMF",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 5500f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 23f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.Few,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "KSMF",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );

        //63
        missionsCache.Add(
            new MissionSummary(
                6,
                3,
                new ChallengerScenario(
                    "NCRG",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 0f,
                        range: 9000f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 9f,
                    weatherType: RW_WeatherType.Clear,
                    _cloudType: RW_CloudType.None,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "NCRG",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );

        //64
        missionsCache.Add(
            new MissionSummary(
                6,
                4,
                new ChallengerScenario(
                    "ENBO",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: true,
                        angle: 30f,
                        range: 18500f,
                        angle_DeltaToFollow: 30f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 3f,
                    weatherType: RW_WeatherType.Snow,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 13f,
                    wind_angle: 90f,
                    airportIdent: "ENBO",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );

        //65
        missionsCache.Add(
            new MissionSummary(
                6,
                5,
                new ChallengerScenario(
                    "LEPA",
                    false,
                    new ChallengerRelativePosition(
                        isRelational: false,
                        angle: 0f,
                        range: 0f,
                        angle_DeltaToFollow: 0f,
                        range_heightDiff: 0f
                    )
                ),
                new RW_Weather(
                    initialAirportLatitude: 14f,
                    weatherType: RW_WeatherType.Fog,
                    _cloudType: RW_CloudType.Overcast,
                    cloudBase_ft: 3000f,
                    wind_knots: 0f,
                    wind_angle: 0f,
                    airportIdent: "LEPA",
                    _day_time_type: 0
                ),
                "RN123"
            )
        );


        

        // The first caller and every later one receive this same list object.
        return missionsCache;
    }

    /// <summary>
    /// Looks up one entry by its index pair in the cached list, building the list first if needed;
    /// the first match in list order wins. With no match, First throws InvalidOperationException,
    /// which is caught, so the method logs and returns null. For example, getMission(4, 0) returns
    /// null because the catalogue has no group 4.
    /// </summary>
    public static MissionSummary getMission( int _scenario, int _mission ) {
        try {
            // First, not FirstOrDefault, is what makes the no-match case go through the catch
            // block.
            return getAllMissions().Where( a => a.scenarioIndex == _scenario && a.missionIndex == _mission ).First();
        } catch (System.InvalidOperationException) {
            // Logs the requested pair in the same zero-padded form as missionId, e.g. "0400", so
            // it can be matched against mission keys.
            Debug.LogError( "Missione non trovata!:" + string.Format( "{0:00}{1:00}", _scenario, _mission ) );
            // Callers must check for null before using the result.
            return null;
        }
    }

    /// <summary>
    /// Returns a new list on each call, in catalogue order; e.g. getMissions(5) gives missions 0 to
    /// 5 of group 5. An unused group such as 4 gives an empty list, not null.
    /// </summary>
    public static List< MissionSummary > getMissions( int scenarioIndex ) {
        // The list is new, but its elements are the cached instances, so saving through them
        // updates the cached entries too.
        return getAllMissions().Where( a => a.scenarioIndex == scenarioIndex ).ToList();
    }

    /// <summary>
    /// Marks this mission as both succeeded and tried, in memory and in PlayerPrefs. The cached
    /// list holds this same object, so list readers see the change without ResetAll.
    /// </summary>
    public void SaveSuccess() {
        this.success = true;
        // A success also counts as a try, which keeps triedAlmostOne true wherever success is
        // true.
        this.triedAlmostOne = true;
        // Stored as 1, the only value Init reads back as true.
        PlayerPrefs.SetInt( this.keySuccess, 1 );
        PlayerPrefs.SetInt( this.keyTriedAlmostOne, 1 );
        // Writes the pending PlayerPrefs changes to storage now rather than when the application
        // quits, so they survive an abrupt exit.
        PlayerPrefs.Save();




    }

    /// <summary>
    /// Records an attempt without touching success, so a mission already won stays won. Calling it
    /// again just rewrites the same value.
    /// </summary>
    public void SaveTry() {
        this.triedAlmostOne = true;
        // Writes 1, the only value Init reads back as true for this flag.
        PlayerPrefs.SetInt( this.keyTriedAlmostOne, 1 );
        // Flushes right away, as SaveSuccess does, so the attempt persists even if the session
        // ends abruptly.
        PlayerPrefs.Save();
    }
}
