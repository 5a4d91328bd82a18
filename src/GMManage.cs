/*
 * Builds a table of debug commands by name, then creates one button per entry under parent. Each
 * button runs its command when clicked. The commands act on the player's stats or raise the static
 * combat events.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using UnityEngine.Serialization;
public class GMManage : MonoBehaviour
{
    [SerializeField] private Transform parent;
    public Dictionary<string, Action> GMdict;
    [SerializeField] private PlayerHealth playerHealth;
    private void Start()
    {
        GMdict = new Dictionary<string, Action>();
        AddGMdict();
        foreach (KeyValuePair<string, Action> item in GMdict)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>("UIPrefabs/GM_btn"), parent);
            obj.GetComponent<GM_btn>().gmname.text = item.Key;
            // Each loop pass captures its own item, so each button invokes only the action for its
            // own entry.
            obj.GetComponent<GM_btn>().gmbtn.onClick.AddListener(() => { item.Value.Invoke(); });

        }
    }
    private void AddGMdict()
    {
        // Dictionary.Add throws on a repeated key, so each command name must be unique.
        GMdict.Add("解锁所有技能", UnlockAllSkill);
        GMdict.Add("回血999", PlayerHeal999);
        GMdict.Add("一刀加999", Baoji);
        GMdict.Add("移速拉满", AddSpeed);
        GMdict.Add("攻速X3", AttackSpeedX3);
    }
    private void UnlockAllSkill()
    {
        // The skill bar listener skips ids it already shows, so repeated use adds no duplicates.
        CombatEvents.EquipmentSkill?.Invoke(1);
        CombatEvents.EquipmentSkill?.Invoke(2);
        CombatEvents.EquipmentSkill?.Invoke(3);
        CombatEvents.EquipmentSkill?.Invoke(4);
        CombatEvents.EquipmentSkill?.Invoke(5);
        CombatEvents.EquipmentSkill?.Invoke(6);
    }
    private void PlayerHeal999()
    {
        playerHealth.stats.ResetHpMp();
    }
    private void Baoji()
    {
        CombatEvents.UseProps?.Invoke(999);
    }
    private void AddSpeed()
    {
        playerHealth.stats.AddMoveSpeed(10);
    }
    private void AttackSpeedX3()
    {
        playerHealth.stats.AddAttackSpeed(3f);
    }
}
