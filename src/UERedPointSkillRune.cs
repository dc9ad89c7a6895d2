/*
 * Shows the skill upgrade red point when any rune of the host's current branch could be upgraded
 * right now. CanShow walks the branch's runes in order and returns at the first one that
 * qualifies. It returns false while the host, the rune manager or the treasure is missing.
 * SetRedPointBtns adds no button, so nothing is marked even when CanShow is true.
 */
using System.Collections.Generic;

//================================
// 功能类：技能升级
//
// 条件：本职业当前分支上已激活、已解锁、未满级的技能，钱够升下一级；
// 标记的按钮这里的代码没有说，所以不标记按钮
//
//================================
// UERedPointSkillRune
//================================
public class UERedPointSkillRune : UERedPointBase {

    public UERedPointSkillRune() {

    }

    public override bool CanShow() {
        UEHostPlayer host = UEGlobal.GetHostPlayer();
        UESkillRuneMan man = UEGlobal.GetSkillRuneMan();
        UEHostTreasure treasure = UEGlobal.GetHostTreasure();
        if (host == null || man == null || treasure == null) {
            return false;
        }

        List<UESkillRune> runes = man.GetBranchRunes(host.Branch);
        for (int i = 0; i < runes.Count; i++) {
            UESkillRune rune = runes[i];
            if (rune.IsActived() && !rune.IsLocked() && !rune.IsUpgradeToMaxLevel() &&
                treasure.CheckMoney(rune.GetUpgradeCostMoney(), false)) {
                return true;
            }
        }

        return false;
    }

    protected override void SetRedPointBtns() {
    }
}
