namespace QuateLin.Common
{
    /// <summary>
    /// The installer of a tracker database's hooks, registered under its DatabaseType's name.
    /// </summary>
    internal abstract class HookBase
    {
        /// <summary>
        /// True when the hooks can be installed without asking; false when the warning must be
        /// shown first.
        /// </summary>
        public abstract bool Validate(CheckContext context);

        public abstract void Install();
    }
}
