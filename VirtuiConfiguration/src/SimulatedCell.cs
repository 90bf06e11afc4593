
/*
 * Lists simulated-cell choices: NONE is 0, then ONE through SIXTEEN, each with an integer value
 * equal to its number, so (int)SimulatedCell.SEVEN is 7. The top member, 16, equals
 * iQubeConstants.MAX_CELLS_PER_SCALE.
 */
namespace EVTADOR.VIRTUi
{
    public enum SimulatedCell
    {
        /// <summary>
        /// NONE is the only member whose EdpEnum and description differ in text (NONE versus None);
        /// every other member repeats its digits in both attributes.
        /// </summary>
        [EdpEnumDescription("None")]
        [EdpEnum("NONE")]
        NONE=0,

        [EdpEnumDescription("1")]
        [EdpEnum("1")]
        ONE = 1,

        [EdpEnumDescription("2")]
        [EdpEnum("2")]
        TWO = 2,
  
        [EdpEnumDescription("3")]
        [EdpEnum("3")]
        THREE = 3,

        [EdpEnumDescription("4")]
        [EdpEnum("4")]
        FOUR = 4,

        [EdpEnumDescription("5")]
        [EdpEnum("5")]
        FIVE = 5,

        [EdpEnumDescription("6")]
        [EdpEnum("6")]
        SIX = 6,

        [EdpEnumDescription("7")]
        [EdpEnum("7")]
        SEVEN = 7,

        [EdpEnumDescription("8")]
        [EdpEnum("8")]
        EIGHT = 8,

        [EdpEnumDescription("9")]
        [EdpEnum("9")]
        NINE = 9,

        [EdpEnumDescription("10")]
        [EdpEnum("10")]
        TEN = 10,

        [EdpEnumDescription("11")]
        [EdpEnum("11")]
        ELEVEN = 11,
        
        [EdpEnumDescription("12")]
        [EdpEnum("12")]
        TWELVE = 12,
       
        [EdpEnumDescription("13")]
        [EdpEnum("13")]
        THIRTEEN = 13,
       
        [EdpEnumDescription("14")]
        [EdpEnum("14")]
        FOURTEEN = 14,
       
        [EdpEnumDescription("15")]
        [EdpEnum("15")]
        FIFTEEN = 15,
       
        [EdpEnumDescription("16")]
        [EdpEnum("16")]
        SIXTEEN = 16
    }
} 
