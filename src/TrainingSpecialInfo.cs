/*
 * Asset data pairing a skill type and level with an icon name, a title and description text.
 */
using FootballManagement;
using UnityEngine;

public class TrainingSpecialInfo : ScriptableObject
{
    public Utils.SkillType skillType;
    public int skillLevel;
    public string iconName;
    public string specialTitle;
    public string specialDescription;
}
