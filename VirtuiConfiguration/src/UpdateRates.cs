
/*
 * Lists refresh intervals whose numeric value equals the interval in milliseconds, from 12 to
 * 8000. For example, TimeSpan.FromMilliseconds((int)UpdateRates.TwoPointFiveSeconds) is 2.5
 * seconds. No member is 0, so default(UpdateRates) holds an unnamed value. Casting an int that
 * falls in a gap, such as 5000, also yields an unnamed value.
 */
namespace EVTADOR.VIRTUi
{
    public enum UpdateRates
    {
        [EdpEnum("12MS")]
        [EdpEnumDescription("12 ms")]
        TwelveMilliseconds=12,

        [EdpEnum("25MS")]
        [EdpEnumDescription("25 ms")]
        TwentyFiveMilliseconds=25,

        [EdpEnum("50MS")]
        [EdpEnumDescription("50 ms")]
        FiftyMilliseconds=50,

        [EdpEnum("75MS")]
        [EdpEnumDescription("75 ms")]
        SeventyFiveMilliseconds=75,

        [EdpEnum("100MS")]
        [EdpEnumDescription("100 ms")]
        OneHundredMilliseconds=100,

        [EdpEnum("125MS")]
        [EdpEnumDescription("125 ms")]
        OneHundredTwentyFiveMilliseconds=125,

        [EdpEnum("250MS")]
        [EdpEnumDescription("250 ms")]
        TwoHundredFiftyMilliseconds=250,

        [EdpEnum("500MS")]
        [EdpEnumDescription("500 ms")]
        FiveHundredMilliseconds=500,

        [EdpEnum("750MS")]
        [EdpEnumDescription("750 ms")]
        SevenHundredFiftyMilliseconds=750,

        /// <summary>
        /// Tokens use a SEC suffix only for whole seconds (1, 2, 3, 4, 6, 8) and MS otherwise, so
        /// 1500 stays 1500MS. A new member's token therefore has to follow this pattern rather than
        /// being built from its value.
        /// </summary>
        [EdpEnum("1SEC")]
        [EdpEnumDescription("1 sec")]
        OneSecond=1000,

        [EdpEnum("1500MS")]
        [EdpEnumDescription("1.5 sec")]
        OnePointFiveSeconds=1500,

        [EdpEnum("2SEC")]
        [EdpEnumDescription("2 sec")]
        TwoSeconds=2000,

        [EdpEnum("2500MS")]
        [EdpEnumDescription("2.5 sec")]
        TwoPointFiveSeconds=2500,

        [EdpEnum("3SEC")]
        [EdpEnumDescription("3 sec")]
        ThreeSeconds=3000,

        [EdpEnum("4SEC")]
        [EdpEnumDescription("4 sec")]
        FourSeconds=4000,

        [EdpEnum("6SEC")]
        [EdpEnumDescription("6 sec")]
        SixSeconds=6000,

        [EdpEnum("8SEC")]
        [EdpEnumDescription("8 sec")]
        EightSeconds=8000
    }
} 
