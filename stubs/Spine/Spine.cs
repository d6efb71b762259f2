// Stand-in for the Spine runtime (namespace Spine): skeleton data with slot and skin names, a
// skeleton with slots, skins and alpha, and region attachments that keep their name, region
// (a sprite) and shape. Nothing is animated or drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
    public class SkeletonData
    {
        public List<string> SlotNames { get; }
        public List<Skin> Skins { get; } = new List<Skin>();
        /// <summary>The skin named "default", searched when the current skin lacks an attachment.</summary>
        public Skin DefaultSkin => FindSkin("default");

        public SkeletonData(IEnumerable<string> slotNames, IEnumerable<string> skinNames)
        {
            SlotNames = new List<string>(slotNames);
            foreach (string s in skinNames)
            {
                Skins.Add(new Skin(s));
            }
        }

        public Skin FindSkin(string skinName) => Skins.Find(s => s.Name == skinName);
    }

    public class Slot
    {
        public string Name;
        public Attachment Attachment;
    }

    public class Skeleton
    {
        public SkeletonData Data { get; }
        public List<Slot> Slots { get; } = new List<Slot>();
        public Skin Skin { get; private set; }
        /// <summary>Alpha of the whole skeleton.</summary>
        public float a = 1f;

        public Skeleton(SkeletonData data)
        {
            Data = data;
            data.SlotNames.ForEach(s => Slots.Add(new Slot { Name = s }));
        }

        /// <summary>-1 when there is no such slot.</summary>
        public int FindSlotIndex(string slotName) => Slots.FindIndex(s => s.Name == slotName);

        public void SetSkin(string skinName)
        {
            SetSkin(Data.FindSkin(skinName) ?? throw new ArgumentException("Skin not found: " + skinName));
        }

        /// <summary>
        /// A slot showing an attachment of the old skin (or of the default skin when there was none)
        /// takes the new skin's attachment of the same name, if it has one.
        /// </summary>
        public void SetSkin(Skin newSkin)
        {
            foreach (var e in (Skin ?? Data.DefaultSkin)?.attachments ?? new())
            {
                Attachment next = newSkin?.GetAttachment(e.Key.slot, e.Key.name);
                if (next != null && Slots[e.Key.slot].Attachment == e.Value)
                {
                    Slots[e.Key.slot].Attachment = next;
                }
            }
            Skin = newSkin;
        }

        /// <summary>From the current skin, else from the default skin.</summary>
        public Attachment GetAttachment(int slotIndex, string attachmentName)
        {
            return Skin?.GetAttachment(slotIndex, attachmentName) ?? Data.DefaultSkin?.GetAttachment(slotIndex, attachmentName);
        }

        /// <summary>Shows the named attachment in the slot; a null name empties it.</summary>
        public void SetAttachment(string slotName, string attachmentName)
        {
            int i = FindSlotIndex(slotName);
            if (i < 0)
            {
                throw new ArgumentException("Slot not found: " + slotName);
            }
            Slots[i].Attachment = attachmentName == null ? null : GetAttachment(i, attachmentName)
                ?? throw new ArgumentException("Attachment not found: " + attachmentName + ", for slot: " + slotName);
        }
    }

    public class Skin
    {
        public string Name { get; }
        internal readonly Dictionary<(int slot, string name), Attachment> attachments = new Dictionary<(int slot, string name), Attachment>();

        public Skin(string name) { Name = name; }

        public void AddAttachment(int slotIndex, string name, Attachment attachment)
        {
            attachments[(slotIndex >= 0 ? slotIndex : throw new ArgumentException("slotIndex must be >= 0."), name)] = attachment;
        }

        /// <summary>Null when the skin has none.</summary>
        public Attachment GetAttachment(int slotIndex, string name) => attachments.GetValueOrDefault((slotIndex, name));
    }

    public abstract class Attachment
    {
        public string Name { get; }

        protected Attachment(string name) { Name = name; }

        public virtual Attachment Copy() => (Attachment)MemberwiseClone();
    }

    /// <summary>The part of a texture an attachment shows: here a sprite.</summary>
    public class AtlasRegion
    {
        public Sprite sprite;
    }

    /// <summary>A picture placed at an offset, with a size, rotation and scale, in skeleton units.</summary>
    public class RegionAttachment : Attachment
    {
        public AtlasRegion Region;
        public float X, Y, Rotation, Width, Height, ScaleX = 1f, ScaleY = 1f;
        /// <summary>The four corners (x, y pairs) where UpdateOffset last placed them.</summary>
        public float[] Offset = new float[8];

        public RegionAttachment(string name) : base(name) { }

        public override Attachment Copy()
        {
            var c = (RegionAttachment)base.Copy();
            c.Offset = (float[])Offset.Clone();
            return c;
        }

        /// <summary>Places the corners from the size, scale, rotation and offset.</summary>
        public void UpdateOffset()
        {
            float w = Width * ScaleX / 2f, h = Height * ScaleY / 2f;
            float rad = Rotation * Mathf.Deg2Rad, cos = Mathf.Cos(rad), sin = Mathf.Sin(rad);
            for (int i = 0; i < 4; i++)
            {
                float x = i < 2 ? -w : w, y = i == 0 || i == 3 ? -h : h;
                Offset[2 * i] = x * cos - y * sin + X;
                Offset[2 * i + 1] = x * sin + y * cos + Y;
            }
        }
    }
}
