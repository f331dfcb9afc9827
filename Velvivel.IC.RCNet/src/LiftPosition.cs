namespace Velvivel.IC.RCNet
{
    /// <summary>
    /// Possibilities to define for the position for the syringe lift inside the SM.
    /// </summary>
    public enum LiftPosition : int
    {
        /// <summary>
        /// The base type is int: Home is 0, Work 1, UserDefined 2.
        /// </summary>
        Home,
        Work,
        UserDefined
    }
}
