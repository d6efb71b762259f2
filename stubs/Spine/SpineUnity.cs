// Stand-in for spine-unity (Spine.Unity, Spine.Unity.Modules.AttachmentTools): the skeleton data
// asset (stand-in only: the host fills its slotNames and skinNames), the SkeletonAnimator that
// builds a Skeleton from it, [SpineEvent] and the attachment helpers. Nothing is drawn.
using System;
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonDataAsset : ScriptableObject
    {
        public string[] slotNames = new string[0];
        public string[] skinNames = new string[0];
        SkeletonData data;

        /// <summary>Drops the loaded data, so the next use reads the names again.</summary>
        public void Clear() { data = null; }

        public SkeletonData GetSkeletonData(bool quiet) => data ??= new SkeletonData(slotNames, skinNames);
    }

    public class SkeletonAnimator : MonoBehaviour
    {
        public SkeletonDataAsset skeletonDataAsset;
        /// <summary>Null without a data asset.</summary>
        public Skeleton skeleton;

        public Skeleton Skeleton
        {
            get
            {
                Initialize(false);
                return skeleton;
            }
        }

        /// <summary>Built afresh, so a copy never shares the original's skeleton.</summary>
        void Awake() { Initialize(true); }

        /// <summary>Builds the skeleton from the data asset, unless one exists and not overwrite.</summary>
        public void Initialize(bool overwrite)
        {
            if (skeleton == null || overwrite)
            {
                skeleton = skeletonDataAsset == null ? null : new Skeleton(skeletonDataAsset.GetSkeletonData(false));
            }
        }
    }

    /// <summary>Marks a string field as naming a Spine event.</summary>
    public class SpineEvent : Attribute
    {
    }
}

namespace Spine.Unity.Modules.AttachmentTools
{
    public static class AttachmentToolsExtensions
    {
        /// <summary>
        /// A region attachment named after the sprite, at its size in units, placed so the sprite's
        /// pivot sits at the bone. Nothing is drawn: the shader and the premultiplied copy play no part.
        /// </summary>
        public static RegionAttachment ToRegionAttachmentPMAClone(this Sprite sprite, Shader shader)
        {
            Rect r = sprite.rect;
            float ppu = sprite.pixelsPerUnit;
            var a = new RegionAttachment(sprite.name)
            {
                Region = new AtlasRegion { sprite = sprite },
                Width = r.width / ppu,
                Height = r.height / ppu,
                X = (r.width / 2f - sprite.pivot.x) / ppu,
                Y = (r.height / 2f - sprite.pivot.y) / ppu
            };
            a.UpdateOffset();
            return a;
        }

        public static void SetRotation(this RegionAttachment a, float rotation) { a.Rotation = rotation; }

        public static void SetScale(this RegionAttachment a, Vector2 scale)
        {
            a.ScaleX = scale.x;
            a.ScaleY = scale.y;
        }

        public static AtlasRegion GetRegion(this RegionAttachment a) => a.Region;

        /// <summary>Swaps the picture only; the attachment keeps its size, offset, rotation and scale.</summary>
        public static void SetRegion(this Attachment attachment, AtlasRegion region, bool updateOffset = true)
        {
            if (attachment is RegionAttachment a)
            {
                a.Region = region;
                if (updateOffset)
                {
                    a.UpdateOffset();
                }
            }
        }

        /// <summary>A copy of the attachment; null for null.</summary>
        public static Attachment GetClone(this Attachment a, bool cloneMeshesAsLinked) => a?.Copy();

        /// <summary>A new skin with the current skin's attachments (over the default skin's, if asked), copied if asked.</summary>
        public static Skin GetClonedSkin(this Skeleton skeleton, string newName, bool includeDefaultSkinInSearch = false,
            bool cloneAttachments = false, bool cloneMeshesAsLinked = true)
        {
            var skin = new Skin(newName);
            foreach (Skin from in new[] { includeDefaultSkinInSearch ? skeleton.Data.DefaultSkin : null, skeleton.Skin })
            {
                foreach (var e in from?.attachments ?? new())
                {
                    skin.attachments[e.Key] = cloneAttachments ? e.Value.Copy() : e.Value;
                }
            }
            return skin;
        }
    }
}
