/*
 * Maps field types to cell editors. On the first lookup, every subtype of BGRuntimeFieldManager
 * that has BGFieldManagerAttribute is created once into a static registry keyed by FieldType.
 * GetManager returns a new instance made from the registered one, or the read-only default manager
 * when none is registered or creation fails. Reset empties the registry so the next lookup scans
 * again.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

namespace BansheeGz.BGDatabase
{
    public abstract class BGRuntimeFieldManager : ICloneable
    {
        [PublicAPI]
        public class BGFieldManagerAttribute : Attribute
        {
            [PublicAPI]
            public Type FieldType { get; set; }
        }


        private static readonly Dictionary<Type, BGRuntimeFieldManager> type2Manager =
            new Dictionary<Type, BGRuntimeFieldManager>();

        private static Dictionary<Type, BGRuntimeFieldManager> Type2Manager
        {
            get
            {
                // An empty registry triggers a scan, so if nothing is registered the scan repeats
                // on every lookup.
                if (type2Manager.Count != 0) return type2Manager;

                foreach (var impl in BGUtil.GetAllSubTypes(typeof(BGRuntimeFieldManager)))
                {
                    var attribute = BGRuntimeUtility.GetAttribute<BGFieldManagerAttribute>(impl);
                    if (attribute == null || attribute.FieldType == null) continue;
                    // A later subtype with the same FieldType replaces an earlier one.
                    type2Manager[attribute.FieldType] = (BGRuntimeFieldManager) Activator.CreateInstance(impl);
                }

                return type2Manager;
            }
        }

        public abstract void Edit(BGFieldCellContext context);


        [PublicAPI]
        public static BGRuntimeFieldManager GetManager(Type fieldType)
        {
            // Lookup is by exact type, so a subclass of a registered field type gets the default
            // manager.
            var manager = BGUtil.Get(Type2Manager, fieldType);
            if (manager == null) return new BGRuntimeFieldManagerDefault();

            try
            {
                // Each caller gets its own instance, because managers such as the list editors
                // keep typed text in instance fields.
                manager = (BGRuntimeFieldManager) manager.Clone();
            }
            catch (Exception e)
            {
                Debug.Log("Can not create a manager " + manager.GetType());
                Debug.LogException(e);
                return new BGRuntimeFieldManagerDefault();
            }
            return manager;
        }

        /// <summary>
        /// Creates a fresh instance through the parameterless constructor; no state is copied over.
        /// </summary>
        public object Clone()
        {
            return Activator.CreateInstance(GetType());
        }

        public static void Reset()
        {
            type2Manager.Clear();
        }


        public class BGRuntimeFieldManagerDefault : BGRuntimeFieldManager
        {
            /// <summary>
            /// Shows the value's ToString, or "null", as a label. When PreProcess returns true it
            /// has drawn the cell itself, so the label and PostProcess are skipped.
            /// </summary>
            public override void Edit(BGFieldCellContext context)
            {
                var value = context.field.GetValue(context.entity.Index);
                context.styles[0] = context.DefaultCellStyle;
                if (!BGRuntimeEntitiesTableCustomProcessor.PreProcess(context))
                {
                    GUILayout.Label(value == null ? "null" : value.ToString(),context.styles[0],context.options);
                    BGRuntimeEntitiesTableCustomProcessor.PostProcess(context);
                }
            }
        }
    }
}
