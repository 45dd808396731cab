// Stand-in for Thread.SetProcessorAffinity of the Xbox 360 .NET Compact Framework (absent from .NET).
namespace System.Threading
{
    /// <summary>
    /// Xbox-only thread members.
    /// </summary>
    public static class ThreadExtensions
    {
        /// <summary>
        /// Chooses the Xbox hardware threads a thread runs on; does nothing here.
        /// </summary>
        public static void SetProcessorAffinity(this Thread thread, params int[] processors) { }
    }
}
