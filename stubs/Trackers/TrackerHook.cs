// Stand-in for the PT4 or HM2 program that a database hook is installed into; compiled into App.
// It only remembers, in memory, whether its hook is installed.
namespace Trackers
{
    using QuateLin.Common;

    internal class TrackerHook : HookBase
    {
        private bool installed;

        /// <summary>
        /// True while the hook is not installed yet, so a second install asks first.
        /// </summary>
        public override bool Validate(CheckContext context)
        {
            return !installed;
        }

        public override void Install()
        {
            installed = true;
        }
    }
}
