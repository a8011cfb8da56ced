/*
 * Defines array attributes for enum members that hold one entry per player type, and extension
 * methods that pick the entry for a given PlayerType. GetMaterialIndexByMaterialName goes one step
 * further and finds that name among a set of body materials.
 */
using UnityEngine;
using System;

namespace PlayerAvatar
{
    /// <summary>
    /// プレイヤー名フォーマット用ラベル
    /// </summary>
    public class PlayerNameFormatAttribute : LabelArrayAttributeBase
    {
        public PlayerNameFormatAttribute(string[] values)
            : base(values)
        {
        }
    }

    /// <summary>
    /// プレイヤー用マテリアル配列インデックス
    /// </summary>
    public class PlayerMaterialIndexAttribute : IntArrayAttributeBase
    {
        public PlayerMaterialIndexAttribute(int[] values)
            : base(values)
        {
        }
    }

    /// <summary>
    /// プレイヤー用マテリアル名称
    /// </summary>
    public class PlayerMaterialNameAttribute : LabelArrayAttributeBase
    {
        public PlayerMaterialNameAttribute(string[] values)
            : base(values)
        {
        }
    }

    /// <summary>
    /// プレイヤー属性リスト用ラベル
    /// </summary>
    public static class PlayerAttributeExtensions
    {
        // プレイヤー名取得
        public static string GetNameFormat(this Enum value, PlayerType playerType)
        {
            string[] sourceArray = PlayerNameFormatAttribute.Get<PlayerNameFormatAttribute>(value);
            // The array is indexed by the player type's integer value, so each attribute must list
            // an entry for every type in enum order.
            return sourceArray[(int)playerType];
        }

        // マテリアルインデックス取得
        public static int GetMaterialIndex(this Enum value, PlayerType playerType)
        {
            int[] sourceArray = PlayerMaterialIndexAttribute.Get<PlayerMaterialIndexAttribute>(value);
            // Uses the same per-type indexing as GetNameFormat.
            return sourceArray[(int)playerType];
        }

        // マテリアル名からマテリアルインデックス取得
        public static int GetMaterialIndexByMaterialName(this Enum value, PlayerType playerType, Material[] bodyMaterials)
        {
            string[] sourceArray = PlayerMaterialNameAttribute.Get<PlayerMaterialNameAttribute>(value);
            string materialName = sourceArray[(int)playerType];

            // 身体用マテリアルが設定されていない場合エラーで戻す
            if (bodyMaterials == null)
            {
                return -1;
            }

            int length = bodyMaterials.Length;
            for (int i = 0; i < length; ++i)
            {
                // Substring match where the first hit wins: a name Body would match a material
                // called Body_A (Instance). Returns -1 when nothing matches or the array is null.
                if (bodyMaterials[i].name.Contains(materialName))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
