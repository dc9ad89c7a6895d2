/*
 * Base of the action steps stored in the model file. The base Load and Save handle only
 * TriggerTime as a float, and subclasses extend both in the same field order. CloneData copies
 * settings in from another component of the same type. Create turns a UEActionType into a new
 * instance of the class marked with that type through UEActionTypeName. It scans this assembly
 * once and caches the map in a static field.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace BelraVex
{
    /// <summary>
    /// A step of an entity action that is kept in the model file: it loads, saves and clones its
    /// settings, and each class names its action type with UEActionTypeName.
    /// </summary>
    public abstract class UEActionComponent : UEActionBase
    {
        /// <summary>
        /// Built on the first Create call. When two classes carry the same type, the one found
        /// later in the scan wins.
        /// </summary>
        private static Dictionary<UEActionType, Type> msComponentTypes;

        public UEActionComponent(UEActionType type)
            : base(type)
        {
        }

        public UEEntityAction EntityAct
        {
            get
            {
                return ActionBar as UEEntityAction;
            }
        }

        /// <summary>
        /// Copies from clone into this component. Returns false and copies nothing when clone is
        /// null or of another action type.
        /// </summary>
        internal virtual bool CloneData(UEActionComponent clone)
        {
            if (clone == null || clone.ActionType != ActionType)
            {
                return false;
            }
            TriggerTime = clone.TriggerTime;
            return true;
        }

        /// <summary>
        /// The base ignores version and passes it to overrides. The read order must match Save
        /// exactly.
        /// </summary>
        public virtual bool Load(UEBinaryFile fs, uint version)
        {
            if (fs == null || fs.Reader == null)
            {
                return false;
            }
            TriggerTime = fs.Reader.ReadSingle();
            return true;
        }

        public virtual bool Save(UEBinaryFile fs)
        {
            if (fs == null || fs.Writer == null)
            {
                return false;
            }
            fs.Writer.Write(TriggerTime);
            return true;
        }

        /// <summary>
        /// Empty hook that subclasses can use to start loading their assets ahead of play.
        /// </summary>
        internal virtual void PreLoad(LOADPRIORITY priority = LOADPRIORITY.NORMAL, ASSET_STAY_TYPE staytype = ASSET_STAY_TYPE.USE_LIFE)
        {
        }

        /// <summary>
        /// A new component of the class whose UEActionTypeName names type, or null.
        /// </summary>
        public static UEActionComponent Create(UEActionType type)
        {
            if (msComponentTypes == null)
            {
                msComponentTypes = new Dictionary<UEActionType, Type>();
                foreach (Type t in typeof(UEActionComponent).Assembly.GetTypes())
                {
                    UEActionTypeNameAttribute attr = t.GetCustomAttribute<UEActionTypeNameAttribute>();
                    if (attr != null && typeof(UEActionComponent).IsAssignableFrom(t) && !t.IsAbstract)
                    {
                        msComponentTypes[attr.ActionType] = t;
                    }
                }
            }
            Type comptype;
            if (!msComponentTypes.TryGetValue(type, out comptype))
            {
                return null;
            }
            // Activator.CreateInstance needs a public parameterless constructor. The base takes a
            // type, so each subclass must supply its own.
            return Activator.CreateInstance(comptype) as UEActionComponent;
        }
    }
}
