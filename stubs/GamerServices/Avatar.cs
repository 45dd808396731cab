// Stand-in for XNA 4.0's Xbox avatars (Microsoft.Xna.Framework.GamerServices): a 71-bone skeleton in its
// bind pose, preset animations whose clock runs, random descriptions. Nothing is drawn.
using System;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace Microsoft.Xna.Framework.GamerServices
{
    /// <summary>
    /// An avatar animation: a clock and the bone transforms at that time.
    /// </summary>
    public interface IAvatarAnimation
    {
        ReadOnlyCollection<Matrix> BoneTransforms { get; }
        TimeSpan CurrentPosition { get; set; }
        TimeSpan Length { get; }
        void Update(TimeSpan elapsedAnimationTime, bool loop);
    }

    /// <summary>
    /// The built-in animations.
    /// </summary>
    public enum AvatarAnimationPreset
    {
        Stand0,
        Stand1,
        Stand2,
        Stand3
    }

    /// <summary>
    /// A built-in animation: a short idle whose bones stay in the bind pose.
    /// </summary>
    public class AvatarAnimation : IAvatarAnimation
    {
        internal const int BoneCount = 71;
        internal static readonly ReadOnlyCollection<Matrix> IdentityBones =
            new ReadOnlyCollection<Matrix>(Array.ConvertAll(new Matrix[BoneCount], m => Matrix.Identity));

        public AvatarAnimation(AvatarAnimationPreset preset)
        {
            Length = TimeSpan.FromSeconds(2);
        }

        public ReadOnlyCollection<Matrix> BoneTransforms { get { return IdentityBones; } }
        public TimeSpan CurrentPosition { get; set; }
        public TimeSpan Length { get; private set; }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            CurrentPosition = Advance(CurrentPosition, elapsedAnimationTime, Length, loop);
        }

        /// <summary>
        /// Moves an animation clock on: wraps at length when looping, else stops at length.
        /// </summary>
        internal static TimeSpan Advance(TimeSpan position, TimeSpan elapsed, TimeSpan length, bool loop)
        {
            position += elapsed;
            if (length <= TimeSpan.Zero)
            {
                return TimeSpan.Zero;
            }
            if (position >= length)
            {
                position = loop ? TimeSpan.FromTicks(position.Ticks % length.Ticks) : length;
            }
            return position;
        }
    }

    /// <summary>
    /// What an avatar looks like.
    /// </summary>
    public class AvatarDescription
    {
        public bool IsValid { get; private set; }

        public static AvatarDescription CreateRandom()
        {
            AvatarDescription description = new AvatarDescription();
            description.IsValid = true;
            return description;
        }

        /// <summary>
        /// Asks for a gamer's avatar; completes at once (the result has no avatar: IsValid is false).
        /// </summary>
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state)
        {
            return CompletedAsyncResult.Complete(new AvatarDescription(), callback, state);
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result)
        {
            return (AvatarDescription)((CompletedAsyncResult)result).Result;
        }
    }

    /// <summary>
    /// Load state of an avatar renderer.
    /// </summary>
    public enum AvatarRendererState
    {
        Loading,
        Ready,
        Unavailable
    }

    /// <summary>
    /// Draws an avatar (here: gives its skeleton; draws nothing).
    /// </summary>
    public class AvatarRenderer : IDisposable
    {
        static readonly ReadOnlyCollection<int> parentBones;

        static AvatarRenderer()
        {
            int[] parents = new int[AvatarAnimation.BoneCount];
            parents[0] = -1;
            parentBones = new ReadOnlyCollection<int>(parents);
        }

        public AvatarRenderer(AvatarDescription description)
        {
            State = AvatarRendererState.Ready;
        }

        public Matrix World = Matrix.Identity;
        public Matrix View = Matrix.Identity;
        public Matrix Projection = Matrix.Identity;

        public AvatarRendererState State { get; private set; }
        public bool IsDisposed { get; private set; }

        /// <summary>Bind pose of the 71 bones (identity).</summary>
        public ReadOnlyCollection<Matrix> BindPose { get { return AvatarAnimation.IdentityBones; } }

        /// <summary>Parent of each bone: -1 for the root, the root for the others.</summary>
        public ReadOnlyCollection<int> ParentBones { get { return parentBones; } }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }
}
