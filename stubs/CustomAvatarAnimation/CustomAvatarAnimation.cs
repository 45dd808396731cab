// Stand-in for the XNA "Custom Avatar Animation" sample: animation data read as content, and a player
// whose clock runs like an avatar animation's (bones stay in the bind pose).
using System;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;

namespace CustomAvatarAnimation
{
    /// <summary>
    /// A custom avatar animation loaded as content.
    /// </summary>
    public class CustomAvatarAnimationData
    {
        public string Name { get; internal set; }
        public TimeSpan Length { get; internal set; }
        public object Keyframes { get; internal set; }
        public object ExpressionKeyframes { get; internal set; }
    }

    /// <summary>
    /// Reads CustomAvatarAnimationData: string Name, Int64 Length ticks.
    /// </summary>
    public class CustomAvatarAnimationDataReader : ContentTypeReader<CustomAvatarAnimationData>
    {
        protected override CustomAvatarAnimationData Read(ContentReader input, CustomAvatarAnimationData existingInstance)
        {
            CustomAvatarAnimationData data = existingInstance ?? new CustomAvatarAnimationData();
            data.Name = input.ReadString();
            data.Length = TimeSpan.FromTicks(input.ReadInt64());
            return data;
        }
    }

    /// <summary>
    /// Plays a custom avatar animation.
    /// </summary>
    public class CustomAvatarAnimationPlayer : IAvatarAnimation
    {
        public TimeSpan Length { get; private set; }
        public TimeSpan CurrentPosition { get; set; }
        public ReadOnlyCollection<Matrix> BoneTransforms { get { return AvatarAnimation.IdentityBones; } }

        public CustomAvatarAnimationPlayer(string name, TimeSpan length, object keyframes, object expressionKeyframes)
        {
            Length = length;
        }

        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            CurrentPosition = AvatarAnimation.Advance(CurrentPosition, elapsedAnimationTime, Length, loop);
        }
    }
}
