using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

/// <summary>
/// 누꼬 캐릭터 메타데이터 기본 클래스.
/// </summary>
public class CharacterMetadata : ScriptableObject, IComparable<CharacterMetadata> {
    public const string AnimationIdle = "Idle";
    public const string AnimationWalk = "Walk";

    public string id;
    public int number;

    /// <summary>
    /// 진화단계.
    /// </summary>
    public int evolutionLevel = 1;

    /// <summary>
    /// 캐릭터가 가질 수 있는 애니메이션 그룹.
    /// </summary>
    public CharacterAnimationGroup[] animationGroups;
	
	/// <summary>
	/// Localization keys are built from id, so renaming an id needs matching entries in the
	/// localization tables.
	/// </summary>
	public string fullDisplayNameLocalizationKey {
		get {
			return string.Format("Hamster_{0}_FULL_NAME", id);
		}
	}
	
	public string shortDisplayNameLocalizationKey {
		get {
			return string.Format("Hamster_{0}_SHORT_NAME", id);
		}
	}
	
	public string descriptionLocalizationKey {
		get {
			return string.Format("Hamster_{0}_DESCRIPTION", id);
		}
	}

    /// <summary>
    /// Orders characters by evolution stage only; characters of equal stage compare as equal.
    /// </summary>
    public virtual int CompareTo(CharacterMetadata other)
    {
        return evolutionLevel.CompareTo(other.evolutionLevel);
    }

    public virtual CharacterAnimationGroup GetAnimationGroup(string type)
    {
        // Returns null when no group has that name; the first match wins if names repeat.
        return animationGroups.FirstOrDefault(g => g.name == type);
    }

    /// <summary>
    /// <paramref name="type"/>에 해당하는 애니메이션 그룹 중 하나를 무작위로 선택.
    /// </summary>
    /// <param name="type">애니메이션 그룹 종류</param>
    /// <returns>선택된 애니메이션. 애니메이션 그룹이 없거나 애니메이션 그룹에 애니메이션이 없으면 `null'.</returns>
    public virtual AnimationOnAtlas GetRandomAnimation(string type) {
        CharacterAnimationGroup animationGroup = GetAnimationGroup(type);
        if (animationGroup == null) {
            Debug.LogError(string.Format("Animation group of type `{0}' not found!", type), this);
            return null;
        }
        if (animationGroup.animations.Length <= 0) {
            Debug.LogError(string.Format("Animation group of type `{0}' has not animation!", type), this);
            return null;
        }

        return ChooseOne(animationGroup.animations);
    }

    /// <summary>
    /// The base class treats every animation as one-shot; subclasses override to loop.
    /// </summary>
    public virtual bool IsLoopAnimation(string type) {
        return false;
    }

    /// <summary>
    /// 캐릭터가 다음 진화단계로 진화가능한 지 확인.
    /// </summary>
    /// <returns>`true'면 가능.</returns>
    public virtual bool CanEvolve(EvolutionRequirements requirements)
    {
        return false;
    }

    private static T ChooseOne<T>(IList<T> list)
    {
        // Range with int arguments excludes the maximum, so the index stays within 0 to Count-1.
        return (list.Count > 0) ? list[UnityEngine.Random.Range(0, list.Count)] : default (T);
    }
}

/// <summary>
/// 캐릭터 애니메이션 그룹.
/// </summary>
[Serializable]
public class CharacterAnimationGroup {
    /// <summary>
    /// 애니메이션 그룹 종류.
    /// </summary>
    public string name;

    /// <summary>
    /// 애니메이션 목록.
    /// </summary>
    public AnimationOnAtlas[] animations;
}
