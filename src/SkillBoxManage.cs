/*
 * Keeps the skill bar in sync with the static combat events. Each equip event adds one cooldown
 * widget per skill id, loaded from a prefab named after the id. Each remove event destroys the
 * matching widget. Listeners are attached in Start and detached in OnDestroy, because static
 * events would otherwise keep calling a destroyed object.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillBoxManage : MonoBehaviour
{
    public Transform SkillBox;
    public List<GameObject> ALlSkill;
    // Start is called before the first frame update
    void Start()
    {
        CombatEvents.EquipmentSkill += Addskill;
        CombatEvents.RemoveSkill += Removeskill;      
    }
    private void OnDestroy()
    {
        //销毁时取消监听（事件是静态的）
        CombatEvents.EquipmentSkill -= Addskill;
        CombatEvents.RemoveSkill -= Removeskill;
    }
    
    private void Addskill(int skillid)
    {
        //检查是否存在技能
        for(int i = 0;i < ALlSkill.Count; i++)
        {
            // A repeated equip for an id already shown is ignored.
            if(ALlSkill[i].GetComponent<SkillCD>().skillid == skillid)
            {
                return;
            }
        }
        //不存在则生成
        GameObject skillobj = Instantiate(Resources.Load<GameObject>("UIPrefabs/Skill" + skillid.ToString() + "CD"), SkillBox);     
        // For example, id 3 loads the prefab at UIPrefabs/Skill3CD. The id is also written onto
        // the new widget so later lookups match it.
        skillobj.GetComponent<SkillCD>().skillid = skillid;
        ALlSkill.Add(skillobj);
    }
    private void Removeskill(int skillid)
    {
        for(int i = 0;i < ALlSkill.Count; i++)
        {
            if (ALlSkill[i].GetComponent<SkillCD>().skillid == skillid)
            {
                GameObject skillobj = ALlSkill[i];
                ALlSkill.RemoveAt(i);
                Destroy(skillobj);
            }
        }
    }
}
