namespace Velvivel.IC.RCNet.TTEditor.UserControls.FlexCubeConfig
{
    /// <summary>
    /// Base valve types, named by ports and positions.
    /// </summary>
    public enum LCValveBaseEnum : int
    {
        /// <summary>
        /// Values are explicit and not in port order. Generic is 7, between Pod_7_6 and Pod_8_2, so
        /// append new types rather than renumber.
        /// </summary>
        Pod_6_2 = 0,
        Pod_9_8 = 1,
        Pod_13_12 = 2,
        Pod_10_2 = 3,
        Pod_14_6 = 4,
        Pod_10_4 = 5,
        Pod_7_6 = 6,
        Generic = 7,
        Pod_8_2 = 8,
        Pod_7_3 = 9,
        Pod_18_8 = 10,
        Pod_14_6_NPL = 11,
        Pod_10_4_NPL = 12,
    }
}
