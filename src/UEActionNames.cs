/*
 * Turns player, NPC, object and wing action enum values into animation name strings and converts
 * actions between the player, NPC and mount vocabularies. LoadActionIDMaps must run first: it
 * fetches the name configuration and fills the four lookup dictionaries, and until then every
 * lookup returns null or ACT_INVALID. GetPlayerActionName is the main consumer. It collapses the
 * action for most bind modes through the bind map, fetches the base name from the configuration,
 * and then wraps it in a hug, hugged, riding or standing-mount format string. The remaining
 * methods are single-table lookups or fixed switch mappings that fall back to null or ACT_INVALID
 * when there is no match.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Holds no static state; each instance keeps its own configuration reference and dictionaries,
/// filled by its own LoadActionIDMaps call.
/// </summary>
public class UEActionNames {
        /// <summary>
        /// Name configuration loaded by LoadActionIDMaps; every name lookup checks it for null and
        /// yields null while it is unset or after a failed load.
        /// </summary>
        private UEActionNameConf mConf;

        /// <summary>
        /// Player action to NPC action, used to play a player action on an NPC-style model; several
        /// player variants (dying, floating, curing) collapse to plain stand or run.
        /// </summary>
        private Dictionary<UEPlayerDef.PLAYER_ACTION, UENPCDef.NPC_ACTION> mDictPlayer2NPCAct = new Dictionary<UEPlayerDef.PLAYER_ACTION, UENPCDef.NPC_ACTION>();
        /// <summary>
        /// Player action to the action the mount should play; unlike the NPC table, directional
        /// fight runs collapse to plain run here, and bride/groom parade variants collapse to the
        /// plain parade actions.
        /// </summary>
        private Dictionary<UEPlayerDef.PLAYER_ACTION, UENPCDef.NPC_ACTION> mDictPlayer2MountAct = new Dictionary<UEPlayerDef.PLAYER_ACTION, UENPCDef.NPC_ACTION>();
        /// <summary>
        /// NPC action to player action; covers fewer actions than the forward tables, so a
        /// player-to-NPC-to-player round trip can lose detail or end at ACT_INVALID.
        /// </summary>
        private Dictionary<UENPCDef.NPC_ACTION, UEPlayerDef.PLAYER_ACTION> mDictNPC2PlayerAct = new Dictionary<UENPCDef.NPC_ACTION, UEPlayerDef.PLAYER_ACTION>();
        /// <summary>
        /// Reduces a player action to the small set a bound (hugging or hugged) player can show:
        /// stand, run or the home walk pair.
        /// </summary>
        private Dictionary<UEPlayerDef.PLAYER_ACTION, UEPlayerDef.PLAYER_ACTION> mDictPlayerBindActMap = new Dictionary<UEPlayerDef.PLAYER_ACTION, UEPlayerDef.PLAYER_ACTION>();

        /// <summary>
        /// Both mode arguments default to "none", so a one-argument call returns the plain
        /// configured name. Returns string.Empty, never null, when no base name is found.
        /// </summary>
        public string GetPlayerActionName(UEPlayerDef.PLAYER_ACTION act, UEPlayerDef.MOUNT_MODE riding= UEPlayerDef.MOUNT_MODE.MOUNT_NONE, UEPlayerDef.BIND_MODE bind = UEPlayerDef.BIND_MODE.BIND_NONE) {
            string actionName = string.Empty;

            // BIND_NONE and BIND_HUGGED_DETEACH keep the requested action; every other bind mode
            // replaces it through the bind map. An action missing from that map becomes
            // ACT_INVALID, whose name is then looked up like any other.
            switch (bind) {
            case UEPlayerDef.BIND_MODE.BIND_NONE:
            case UEPlayerDef.BIND_MODE.BIND_HUGGED_DETEACH:
                break;
            default:
                act = GetPlayerBindMapAction(act);
                break;
            }

            string strNormalActName = GetPlayerNormalActName(act);
            // Covers both a missing configuration entry and an empty one; the method returns the
            // empty string instead of passing null on.
            if (string.IsNullOrEmpty(strNormalActName)) {
                return actionName;
            }

            actionName = strNormalActName;
            // The hug modes take priority over the riding modes, so a bound player on a mount gets
            // the hug format. Any other remapped bind mode still falls through to the riding
            // checks. The chosen format receives the base name as its {0} argument; string.Format
            // throws ArgumentNullException if the format entry is missing from the configuration.
            if (bind == UEPlayerDef.BIND_MODE.BIND_HUG) {
                actionName = string.Format(GetActFormat(UEPlayerDef.ACTION_FORMAT.ACTFORMAT_HUG_ATTACH), strNormalActName);
            }
            else if (bind == UEPlayerDef.BIND_MODE.BIND_HUGGED) {
                actionName = string.Format(GetActFormat(UEPlayerDef.ACTION_FORMAT.ACTFORMAT_HUGGED_ATTACH), strNormalActName);
            }
            else if (riding == UEPlayerDef.MOUNT_MODE.MOUNT_RIDE) {
                actionName = string.Format(GetActFormat(UEPlayerDef.ACTION_FORMAT.ACTFORMAT_RIDING_SUFFIX), strNormalActName);
            }
            else if (riding == UEPlayerDef.MOUNT_MODE.MOUNT_STAND) {
                actionName = string.Format(GetActFormat(UEPlayerDef.ACTION_FORMAT.ACTFORMAT_RIDING_STAND), strNormalActName);
            }
            return actionName;
        }

        /// <summary>
        /// Pass-through to the NPC name table; returns null when the configuration is unloaded or
        /// has no entry.
        /// </summary>
        public string GetNPCActionName(UENPCDef.NPC_ACTION act) {
            return GetNPCNormalActName(act);
        }

        /// <summary>
        /// Pass-through to the object-action name table, with the same null result on a miss.
        /// </summary>
        public string GetMatterActionName(UEMatterDef.MATTER_ACTION act) {
            return GetMatterNormalActName(act);
        }

        /// <summary>
        /// Uses a substring test, so any skill name containing the base attack name matches. For
        /// example, the base name followed by "3" becomes the base name followed by "1" or "2",
        /// because UnityEngine.Random.Range(int, int) excludes its upper bound. Always returns
        /// true, whether or not the name changed. The base name must resolve: string.Contains
        /// throws ArgumentNullException on a null argument, and a null strAct throws as well.
        /// </summary>
        public bool MapNPCSkillActName(ref string strAct) {
            if (strAct.Contains(GetNPCNormalActName(UENPCDef.NPC_ACTION.ACT_NORMAL_ATK))) {
                strAct = GetNPCNormalActName(UENPCDef.NPC_ACTION.ACT_NORMAL_ATK);
                strAct += UnityEngine.Random.Range(1, 3).ToString();
            }
            return true;
        }
        /// <summary>
        /// The configuration dictionaries are keyed by the integer value of the enum, so the cast
        /// must match how the configuration stores its keys. Returns null when the configuration is
        /// unset or the key is absent.
        /// </summary>
        public string GetPlayerNormalActName(UEPlayerDef.PLAYER_ACTION act) {
            string ActName = null;
            if (mConf != null  && mConf.DictPlayerNormalAct.TryGetValue((int)act, out ActName)) {
                return ActName;
            }
            return null;
        }

        /// <summary>
        /// Same lookup pattern as the player version, against the NPC table.
        /// </summary>
        public string GetNPCNormalActName(UENPCDef.NPC_ACTION act) {
            string ActName = null;
            if (mConf != null && mConf.DictNPCNormalAct.TryGetValue((int)act, out ActName)) {
                return ActName;
            }
            return null;
        }

        /// <summary>
        /// Same lookup pattern, against the object-action table.
        /// </summary>
        public string GetMatterNormalActName(UEMatterDef.MATTER_ACTION act) {
            string ActName = null;
            if (mConf != null && mConf.DictMatterNormalAct.TryGetValue((int)act, out ActName)) {
                return ActName;
            }
            return null;
        }

        /// <summary>
        /// Returns the composite format string for an ACTION_FORMAT value, or null. The formatting
        /// callers above need a non-null result.
        /// </summary>
        public string GetActFormat(UEPlayerDef.ACTION_FORMAT act) {
            string strFormat = null;
            if(mConf != null && mConf.DictActFormat.TryGetValue((int)act, out strFormat)) {
                return strFormat;
            }
            return null;
        }

        /// <summary>
        /// Wing action names come from their own configuration table; null when the configuration
        /// is unset or the entry is missing.
        /// </summary>
        public string GetWingAct(UEPlayerDef.WING_ACTION act) {
            string strWingActName = null;
            if (mConf != null && mConf.DictWingAct.TryGetValue((int)act, out strWingActName)) {
                return strWingActName;
            }
            return null;
        }
        /// <summary>
        /// Callers must test for ACT_INVALID. The dictionary is empty until LoadActionIDMaps has
        /// run, so every call returns ACT_INVALID before then.
        /// </summary>
        public UENPCDef.NPC_ACTION GetPlayerToNPCAtcion(UEPlayerDef.PLAYER_ACTION playeract) {
            UENPCDef.NPC_ACTION npcaction;
            if (mDictPlayer2NPCAct.TryGetValue(playeract, out npcaction)) {
                return npcaction;
            }
            return UENPCDef.NPC_ACTION.ACT_INVALID;
        }
        /// <summary>
        /// Same fallback rule as the NPC conversion, but reads the mount table, which maps more
        /// parade and ride actions and fewer fight variants.
        /// </summary>
        public UENPCDef.NPC_ACTION GetPlayerToMountAtcion(UEPlayerDef.PLAYER_ACTION playeract) {
            UENPCDef.NPC_ACTION npcaction;
            if (mDictPlayer2MountAct.TryGetValue(playeract, out npcaction)) {
                return npcaction;
            }
            return UENPCDef.NPC_ACTION.ACT_INVALID;
        }
        /// <summary>
        /// Reverse conversion; NPC actions not listed in the table, such as the sit-fly path moves,
        /// return ACT_INVALID.
        /// </summary>
        public UEPlayerDef.PLAYER_ACTION GetNPCToPlayerAction(UENPCDef.NPC_ACTION npcact) {
            UEPlayerDef.PLAYER_ACTION plaact;
            if (mDictNPC2PlayerAct.TryGetValue(npcact, out plaact)) {
                return plaact;
            }
            return UEPlayerDef.PLAYER_ACTION.ACT_INVALID;
        }
        /// <summary>
        /// Used by GetPlayerActionName for bound players. Any action outside the stand, run and
        /// home-walk groups maps to ACT_INVALID rather than to itself.
        /// </summary>
        public UEPlayerDef.PLAYER_ACTION GetPlayerBindMapAction(UEPlayerDef.PLAYER_ACTION act) {
            UEPlayerDef.PLAYER_ACTION mapAct;
            if (mDictPlayerBindActMap.TryGetValue(act, out mapAct)) {
                return mapAct;
            }
            return UEPlayerDef.PLAYER_ACTION.ACT_INVALID;
        }

        /// <summary>
        /// True only for the two idle actions, the born action and plain stand; every other NPC
        /// action, including fight stand, returns false.
        /// </summary>
        private bool IsNPCStandAction(UENPCDef.NPC_ACTION act) {
            switch (act) {
                case UENPCDef.NPC_ACTION.ACT_IDLE1:
                case UENPCDef.NPC_ACTION.ACT_IDLE2:
                case UENPCDef.NPC_ACTION.ACT_BORN:
                case UENPCDef.NPC_ACTION.ACT_STAND:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// One-to-one mapping from the special path-move values to the player path-move actions.
        /// Any other SPECIAL_MOVE value, including the parade ones handled by GetParadeAction,
        /// yields ACT_INVALID.
        /// </summary>
        public UEPlayerDef.PLAYER_ACTION GetSpecialPathMoveAction(BelraVex.SPECIAL_MOVE spmove) {
            UEPlayerDef.PLAYER_ACTION paction = UEPlayerDef.PLAYER_ACTION.ACT_INVALID;

            switch (spmove) {
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_GROUND_START:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_START;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_GROUND_LOOP:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_LOOP;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_GROUND_END:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_END;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_FLY_START:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_START;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_FLY_LOOP:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_LOOP;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_FLY_ACCELERATE:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_ACCELERATE;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_FLY_GLIDE:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_GLIDE;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_FLY_END:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_END;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_SITFLY_START:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_START;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_SITFLY_LOOP:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_LOOP;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_SITFLY_ACCELERATE:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_ACCELERATE;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_SITFLY_GLIDE:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_GLIDE;
                    break;
                case BelraVex.SPECIAL_MOVE.SPECIAL_PM_SITFLY_END:
                    paction = UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_END;
                    break;
            }

            return paction;
        }
        /// <summary>
        /// Only the parade begin and end moves produce an action; any other move returns
        /// ACT_INVALID in every branch.
        /// </summary>
        public UEPlayerDef.PLAYER_ACTION GetParadeAction(BelraVex.SPECIAL_MOVE spmove, bool isGroom, int selfGender, int spouseGender) {
            UEPlayerDef.PLAYER_ACTION paction = UEPlayerDef.PLAYER_ACTION.ACT_INVALID;

            // When the two gender values differ, the plain parade actions are used and isGroom is
            // ignored. Only equal genders pick between the groom and bride variants.
            if (selfGender != spouseGender) {
                switch (spmove) {
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_BEGIN:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START;
                        break;
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_END:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END;
                        break;
                }
            } else if (isGroom) {
                switch (spmove) {
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_BEGIN:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START_GROOM;
                        break;
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_END:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END_GROOM;
                        break;
                }
            } else {
                switch (spmove) {
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_BEGIN:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START_BRIDE;
                        break;
                    case BelraVex.SPECIAL_MOVE.SPECIAL_PARADE_END:
                        paction = UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END_BRIDE;
                        break;
                }
            }

            return paction;

        }

        /// <summary>
        /// Returns false and logs an error when the configuration manager returns nothing. On that
        /// path mConf becomes null, so name lookups fail afterwards, while the four dictionaries
        /// keep whatever an earlier successful call left in them.
        /// </summary>
        public bool LoadActionIDMaps() {
            mConf = UEGlobal.GetXmlConfigMan().GetConfig<UEActionNameConf>(UEXmlConfigMan.ConfigType.ActionName);
            if (mConf == null) {
                BelraVex.UELogMan.LogError("Load action name config error!!", BelraVex.LoggerFile.LF_DEFAULT);
                return false;
            }

            // Each table is cleared before it is refilled, so calling this again rebuilds the same
            // contents. The indexer is used instead of Add, so a repeated key such as
            // ACT_FLOAT_RUN or ACT_FLOAT_STAND overwrites the earlier entry without throwing.
            mDictPlayer2NPCAct.Clear();
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND] = UENPCDef.NPC_ACTION.ACT_FIGHT_STAND;
            // Floating stand borrows the NPC stand action, because the NPC vocabulary has no
            // floating variant.
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_F;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_B;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_L;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_R;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_START] = UENPCDef.NPC_ACTION.ACT_JUMP_START;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LOOP] = UENPCDef.NPC_ACTION.ACT_JUMP_LOOP;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LAND] = UENPCDef.NPC_ACTION.ACT_JUMP_LAND;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_WOUNDED] = UENPCDef.NPC_ACTION.ACT_WOUNDED;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DIE] = UENPCDef.NPC_ACTION.ACT_DIE;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_BEAT_BACK] = UENPCDef.NPC_ACTION.ACT_BEAT_BACK;
            // Dying and floating runs in any direction all play the NPC plain run, while normal
            // fight runs keep their directional NPC counterparts above.
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            // Curing has no NPC equivalent and falls back to plain stand.
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_CURING] = UENPCDef.NPC_ACTION.ACT_STAND;
            // Path-move actions map one-to-one, matching the values produced by
            // GetSpecialPathMoveAction.
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_START] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_START;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_LOOP;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_END] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_END;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_START] = UENPCDef.NPC_ACTION.ACT_PM_FLY_START;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_FLY_LOOP;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_ACCELERATE] = UENPCDef.NPC_ACTION.ACT_PM_FLY_ACCELERATE;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_GLIDE] = UENPCDef.NPC_ACTION.ACT_PM_FLY_GLIDE;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_END] = UENPCDef.NPC_ACTION.ACT_PM_FLY_END;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_START] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_START;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_LOOP;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_ACCELERATE] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_ACCELERATE;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_GLIDE] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_GLIDE;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_END] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_END;
            mDictPlayer2NPCAct[UEPlayerDef.PLAYER_ACTION.ACT_COMMON_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;

            // The mount never gets directional fight runs: every run variant becomes plain run,
            // and every stand variant becomes plain stand, except fight stand.
            mDictPlayer2MountAct.Clear();
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND] = UENPCDef.NPC_ACTION.ACT_FIGHT_STAND;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_DYING_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_B] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_F] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_L] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_R] = UENPCDef.NPC_ACTION.ACT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_STAND] = UENPCDef.NPC_ACTION.ACT_STAND;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_START] = UENPCDef.NPC_ACTION.ACT_JUMP_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LOOP] = UENPCDef.NPC_ACTION.ACT_JUMP_LOOP;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LAND] = UENPCDef.NPC_ACTION.ACT_JUMP_LAND;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_START] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_LOOP;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_END] = UENPCDef.NPC_ACTION.ACT_PM_GROUND_END;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_START] = UENPCDef.NPC_ACTION.ACT_PM_FLY_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_FLY_LOOP;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_ACCELERATE] = UENPCDef.NPC_ACTION.ACT_PM_FLY_ACCELERATE;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_GLIDE] = UENPCDef.NPC_ACTION.ACT_PM_FLY_GLIDE;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_END] = UENPCDef.NPC_ACTION.ACT_PM_FLY_END;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_START] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_LOOP] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_LOOP;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_ACCELERATE] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_ACCELERATE;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_GLIDE] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_GLIDE;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PM_SITFLY_END] = UENPCDef.NPC_ACTION.ACT_PM_SITFLY_END;
            // Dismount-related actions (exit run, ride up and its second stage) exist only in the
            // mount table, not the NPC table.
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_EXIT_RUN] = UENPCDef.NPC_ACTION.ACT_EXIT_RUN;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_RIDE_UP] = UENPCDef.NPC_ACTION.ACT_RIDE_UP;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_COMMON_RUN] = UENPCDef.NPC_ACTION.ACT_RUN;
            // All three parade variants chosen by GetParadeAction reduce to the same two mount
            // actions, so the mount animates identically for groom, bride and mixed pairs.
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START] = UENPCDef.NPC_ACTION.ACT_PARADE_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END] = UENPCDef.NPC_ACTION.ACT_PARADE_END;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START_BRIDE] = UENPCDef.NPC_ACTION.ACT_PARADE_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END_BRIDE] = UENPCDef.NPC_ACTION.ACT_PARADE_END;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_START_GROOM] = UENPCDef.NPC_ACTION.ACT_PARADE_START;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_PARADE_END_GROOM] = UENPCDef.NPC_ACTION.ACT_PARADE_END;
            mDictPlayer2MountAct[UEPlayerDef.PLAYER_ACTION.ACT_RIDE_UP_SECONDE] = UENPCDef.NPC_ACTION.ACT_RIDE_UP_SECOND;

            // The reverse table lists only the four fly path moves and no sit-fly moves. Both idle
            // actions become player stand, and the NPC born action becomes the player revive
            // action.
            mDictNPC2PlayerAct.Clear();
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_JUMP_START] = UEPlayerDef.PLAYER_ACTION.ACT_JUMP_START;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_JUMP_LOOP] = UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LOOP;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_JUMP_LAND] = UEPlayerDef.PLAYER_ACTION.ACT_JUMP_LAND;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_FIGHT_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_IDLE1] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_IDLE2] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_WOUNDED] = UEPlayerDef.PLAYER_ACTION.ACT_WOUNDED;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_BORN] = UEPlayerDef.PLAYER_ACTION.ACT_REVIVE;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_DIE] = UEPlayerDef.PLAYER_ACTION.ACT_DIE;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_F] = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_F;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_B] = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_B;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_L] = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_L;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_FIGHT_RUN_R] = UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_R;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_BEAT_BACK] = UEPlayerDef.PLAYER_ACTION.ACT_BEAT_BACK;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_NORMAL_ATK] = UEPlayerDef.PLAYER_ACTION.ACT_NORMAL_ATK;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_GROUND_START] = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_START;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_GROUND_LOOP] = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_LOOP;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_GROUND_END] = UEPlayerDef.PLAYER_ACTION.ACT_PM_GROUND_END;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_FLY_START] = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_START;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_FLY_LOOP] = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_LOOP;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_FLY_ACCELERATE] = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_ACCELERATE;
            mDictNPC2PlayerAct[UENPCDef.NPC_ACTION.ACT_PM_FLY_GLIDE] = UEPlayerDef.PLAYER_ACTION.ACT_PM_FLY_GLIDE;

            // Stand variants and the fight/exit transitions reduce to stand, and every run variant
            // reduces to run. The two home walk actions map to themselves so they survive the bind
            // remap. Every action not listed here, such as jumps or attacks, becomes ACT_INVALID
            // in GetPlayerBindMapAction.
            mDictPlayerBindActMap.Clear();
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_STAND] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_EXIT_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_EXIT_FIGHT_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_BEGIN_FIGHT] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FINISH_FIGHT] = UEPlayerDef.PLAYER_ACTION.ACT_STAND;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_F] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_B] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_L] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FIGHT_RUN_R] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_F] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_B] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_L] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_DYING_FIGHT_RUN_R] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_F] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_B] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_L] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_FLOAT_FIGHT_RUN_R] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_COMMON_RUN] = UEPlayerDef.PLAYER_ACTION.ACT_RUN;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK] = UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK;
            mDictPlayerBindActMap[UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK_STOP] = UEPlayerDef.PLAYER_ACTION.ACT_HOME_WALK_STOP;

            // Success here means only that the configuration object was found; the dictionaries
            // are fixed in code and cannot fail to build.
            return true;
        }

    }
