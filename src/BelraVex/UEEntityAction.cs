/*
 * An action template, or a played copy of one. It reads and writes its settings and components in
 * a binary form, clones another action's settings and components, and passes preload, hanger
 * change, hide reset and animation sync calls to its components. Each component is stored twice,
 * in mListComponent and in the base bar's mLstAction, so the base timeline ticks it while this
 * class can still find it by type. Animation queries go through the owner model's entity when that
 * entity is a UEActorEntity; with no such actor they return 0 or false, or do nothing.
 */
using System.Collections.Generic;

namespace BelraVex
{
    /// <summary>
    /// An action of a model: a named bar on one layer whose steps are action components. The
    /// model keeps one of each as a template; playing clones it.
    /// </summary>
    public class UEEntityAction : UELogicActionBar
    {
        /// <summary>
        /// Components in the order they were added, which is also the order Save writes them in.
        /// </summary>
        private List<UEActionComponent> mListComponent = new List<UEActionComponent>();

        public UEEntityAction(UEActionParam param, UEModel owner)
            : base(param, owner)
        {
            // This is only a starting value; Load and CloneData overwrite it.
            Priority = LOADPRIORITY.NORMAL;
        }

        public UEACTIONLAYER ActionLayer { get; set; }

        public string Layer
        {
            get
            {
                return ActionLayer.ToString();
            }
        }

        public List<UEActionComponent> ListComponent
        {
            get
            {
                return mListComponent;
            }
        }

        /// <summary>
        /// Bit mask of the profession branches the action belongs to; 0 is every branch.
        /// </summary>
        public int BranchMask { get; set; }

        public LOADPRIORITY Priority { get; set; }

        public bool IsBranch(int branch)
        {
            // Bit n of the mask stands for branch n. For example, mask 5 (binary 101) matches
            // branches 0 and 2 but not 1, and mask 0 matches any branch. For an int, 1 << branch
            // uses only the low five bits of branch.
            return BranchMask == 0 || (BranchMask & (1 << branch)) != 0;
        }

        public LOADPRIORITY GetPriority()
        {
            return Priority;
        }

        /// <summary>
        /// Higher load priority first.
        /// </summary>
        public static int SortByPriority(UEEntityAction left, UEEntityAction right)
        {
            // Comparing right to left reverses the natural order, so List.Sort with this comparer
            // puts the larger LOADPRIORITY values first.
            return right.Priority.CompareTo(left.Priority);
        }

        public void AddActionComponent(UEActionComponent comp)
        {
            if (comp == null)
            {
                return;
            }
            // A null component is ignored. Otherwise the back reference is set before the
            // component goes into either list.
            comp.ActionBar = this;
            mListComponent.Add(comp);
            // The component is also added to the base bar's list, so Start and Update tick it.
            mLstAction.Add(comp);
        }

        public T GetActionComponent<T>() where T : UEActionComponent
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                // The first component of type T, or of a type derived from it, wins; the method
                // returns null when there is none.
                T comp = mListComponent[i] as T;
                if (comp != null)
                {
                    return comp;
                }
            }
            return null;
        }

        /// <summary>
        /// Copies the template's settings and a clone of each of its components.
        /// </summary>
        public void CloneData(UEEntityAction action)
        {
            ActName = action.ActName;
            ActionLayer = action.ActionLayer;
            TotalTime = action.TotalTime;
            IsLoop = action.IsLoop;
            BranchMask = action.BranchMask;
            Priority = action.Priority;
            for (int i = 0; i < action.mListComponent.Count; i++)
            {
                // A new component of the same ActionType is made rather than sharing the
                // template's. Types that Create cannot make are skipped, so the clone can end up
                // with fewer components.
                UEActionComponent comp = UEActionComponent.Create(action.mListComponent[i].ActionType);
                if (comp == null)
                {
                    continue;
                }
                // The list is not cleared first, so cloning onto an action that already has
                // components appends to them.
                AddActionComponent(comp);
                comp.CloneData(action.mListComponent[i]);
            }
        }

        public void PreLoad(LOADPRIORITY priority, ASSET_STAY_TYPE staytype)
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                mListComponent[i].PreLoad(priority, staytype);
            }
        }

        public void ChangeHanger()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                mListComponent[i].ChangeHanger();
            }
        }

        public void ResetHideAction()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                UEActionAttachHide hide = mListComponent[i] as UEActionAttachHide;
                if (hide != null)
                {
                    hide.ResetHideAction();
                }
            }
        }

        /// <summary>
        /// Puts the action's animation back where its timeline is.
        /// </summary>
        public void CheckAnim()
        {
            for (int i = 0; i < mListComponent.Count; i++)
            {
                UEActionAnimation anim = mListComponent[i] as UEActionAnimation;
                if (anim != null)
                {
                    anim.SynchronousMotion();
                }
            }
        }

        public UEAnimationLayer GetHighestLayer()
        {
            // The conversion goes through the integer value, so each UEACTIONLAYER becomes the
            // UEAnimationLayer with the same number.
            return (UEAnimationLayer)(int)ActionLayer;
        }

        public bool ResetAnimSpeed(float speed)
        {
            UEActionParam param = Param;
            // Param is read out, changed and assigned back, which also works if UEActionParam is a
            // struct.
            param.playSpeed = speed;
            Param = param;
            // Percent is the inverse speed that the base Update divides by. Speed 2 gives Percent
            // 0.5, so the timeline advances 2 seconds per real second. Speed 0 gives Percent 0,
            // which Update plays at normal speed.
            Percent = speed != 0.0f ? 1.0f / speed : 0.0f;
            // The animations are resynced to the new speed; the method returns true in every case.
            CheckAnim();
            return true;
        }

        public void StopAnim(string animname)
        {
            UEActorEntity actor = GetActor();
            if (actor != null && !string.IsNullOrEmpty(animname))
            {
                actor.StopAnimation(animname);
            }
        }

        public float GetAnimTimeByAnimName(string animname)
        {
            UEActorEntity actor = GetActor();
            if (actor == null || actor.AnimationComp == null)
            {
                return 0.0f;
            }
            return actor.AnimationComp.GetAnimLength(animname);
        }

        public bool IsAnimLoopOfAnimName(string animname)
        {
            UEActorEntity actor = GetActor();
            return actor != null && actor.AnimationComp != null && actor.AnimationComp.IsAnimLoop(animname);
        }

        public void SetLifeTimeByAnimName(float time)
        {
            TotalTime = time;
        }


        /// <summary>
        /// Name, layer, length, loop, branches, priority, then each component as its type and
        /// its settings.
        /// </summary>
        public bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            // The field order must match Save exactly: name, layer, time, loop, branches,
            // priority, count, then for each component its type as an int followed by its own
            // data.
            ActName = EditSLBinary.LoadString(fs);
            ActionLayer = (UEACTIONLAYER)fs.Reader.ReadInt32();
            TotalTime = fs.Reader.ReadSingle();
            IsLoop = fs.Reader.ReadBoolean();
            BranchMask = fs.Reader.ReadInt32();
            Priority = (LOADPRIORITY)fs.Reader.ReadInt32();
            int count = fs.Reader.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                // An unknown type or a failed component load stops reading at once and returns
                // false. Components already added stay in the list.
                UEActionComponent comp = UEActionComponent.Create((UEActionType)fs.Reader.ReadInt32());
                if (comp == null || !comp.Load(fs, version))
                {
                    UELogMan.LogError("load action component error: " + ActName);
                    return false;
                }
                AddActionComponent(comp);
            }
            // Even when every component loads, an empty name counts as failure.
            return !string.IsNullOrEmpty(ActName);
        }

        public bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            EditSLBinary.SaveString(fs, ActName);
            fs.Writer.Write((int)ActionLayer);
            fs.Writer.Write(TotalTime);
            fs.Writer.Write(IsLoop);
            fs.Writer.Write(BranchMask);
            fs.Writer.Write((int)Priority);
            fs.Writer.Write(mListComponent.Count);
            for (int i = 0; i < mListComponent.Count; i++)
            {
                // The type is written before the component's data so that Load can create the
                // right class before reading it.
                fs.Writer.Write((int)mListComponent[i].ActionType);
                mListComponent[i].Save(fs);
            }
            return true;
        }

        private UEActorEntity GetActor()
        {
            // If Owner is not a UEModel, or its entity is not a UEActorEntity, the result is null.
            UEModel model = Owner as UEModel;
            return model == null ? null : model.Entity as UEActorEntity;
        }
    }
}
