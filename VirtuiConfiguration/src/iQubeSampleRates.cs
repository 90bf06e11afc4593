
/*
 * Lists sample rates from 2.5 Hz (value 0) to 500 Hz (value 9). Unlike UpdateRates, each value is
 * the member's position, not the rate, so (int)iQubeSampleRates.Ten is 2, not 10.
 */
namespace EVTADOR.VIRTUi
{
    public enum iQubeSampleRates
    {
        [EdpEnum("2.5HZ")]
        [EdpEnumDescription("2.5HZ")]
        TwoPointFive=0,

        [EdpEnum("5HZ")]
        [EdpEnumDescription("5HZ")]
        Five,

        [EdpEnum("10HZ")]
        [EdpEnumDescription("10HZ")]
        Ten,

        [EdpEnum("15HZ")]
        [EdpEnumDescription("15HZ")]
        Fifteen,

        [EdpEnum("25HZ")]
        [EdpEnumDescription("25HZ")]
        TwentyFive,

        [EdpEnum("30HZ")]
        [EdpEnumDescription("30HZ")]
        Thirty,

        [EdpEnum("50HZ")]
        [EdpEnumDescription("50HZ")]
        Fifty,

        [EdpEnum("60HZ")]
        [EdpEnumDescription("60HZ")]
        Sixty,

        [EdpEnum("100HZ")]
        [EdpEnumDescription("100HZ")]
        OneHundred,

        [EdpEnum("500HZ")]
        [EdpEnumDescription("500HZ")]
        FiveHundred
    }
}
