// Stand-in for SgMotion (a skinned-model animation library): a SkinnedModel wraps a plain Model.
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace SgMotion
{
    /// <summary>
    /// An animated model (here only its Model).
    /// </summary>
    public class SkinnedModel
    {
        public Model Model;
    }

    /// <summary>
    /// Reads a SkinnedModel .xnb: the asset name of a Model, loaded through the same ContentManager.
    /// </summary>
    public class SkinnedModelReader : ContentTypeReader<SkinnedModel>
    {
        protected override SkinnedModel Read(ContentReader input, SkinnedModel existingInstance)
        {
            SkinnedModel skinnedModel = existingInstance ?? new SkinnedModel();
            skinnedModel.Model = input.ContentManager.Load<Model>(input.ReadString());
            return skinnedModel;
        }
    }
}
