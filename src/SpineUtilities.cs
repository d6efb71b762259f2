/*
 * Swaps sprite-made attachments into a skeleton by copying its current skin, adding the attachment
 * to the copy and making the copy the active skin. A null sprite instead clears the named slot and
 * leaves the skin as it was.
 */
using Spine;
using Spine.Unity.Modules.AttachmentTools;
using UnityEngine;

public static class SpineUtilities
{
	public static void UpdateSpineObject(Skeleton skeleton, Sprite toAttach, string slotName, string attachmentName, Vector2 scale, float rotation)
	{
		var clonedSkin = skeleton.GetClonedSkin(string.Empty, true, true, true);
		if (toAttach == null)
		{
			skeleton.SetAttachment(slotName, null);
		}
		else
		{
			var slotIndex = skeleton.FindSlotIndex(slotName);
			var attachment = toAttach.ToRegionAttachmentPMAClone(Shader.Find("Spine/Skeleton"));
			attachment.SetRotation(rotation);
			attachment.SetScale(scale);
			// Recomputes the region's vertex offsets so that the rotation and scale set above take
			// effect, so it has to come after them.
			attachment.UpdateOffset();
			clonedSkin.AddAttachment(slotIndex, attachmentName, attachment);
			skeleton.SetSkin(clonedSkin);
		}
	}

	public static void UpdateSkin(Skeleton skeleton, string skinName)
	{
		skeleton.SetSkin(skinName);
	}

	public static void UpdateSpineDeformObject(Skeleton skeleton, Sprite toAttach, string slotToModify, string attachmentName)
	{
		var clonedSkin = skeleton.GetClonedSkin(string.Empty, true, true, true);
		var slotIndexToModify = skeleton.FindSlotIndex(slotToModify);
		if (toAttach == null)
		{
			skeleton.SetAttachment(slotToModify, null);
		}
		else
		{
			// Clones the attachment already in the skin so that its own shape is kept and only its
			// texture region is replaced with the sprite's.
			var attachmentToModify = clonedSkin.GetAttachment(slotIndexToModify, attachmentName).GetClone(true);
			if (attachmentToModify != null)
			{
				var attachment = toAttach.ToRegionAttachmentPMAClone(Shader.Find("Spine/Skeleton"));
				attachment.UpdateOffset();
				attachmentToModify.SetRegion(attachment.GetRegion(), true);
				clonedSkin.AddAttachment(slotIndexToModify, attachmentName, attachmentToModify);
				skeleton.SetSkin(clonedSkin);
			}
		}
	}
}
