/*
 * Resolves a DTO type to its relative endpoint string using three fixed dictionaries: one for
 * single-item requests, one for collection requests, and a delete-only override. The collection
 * lookups throw NotSupportedException when no entry exists. The Try… single lookups return null,
 * so callers can fall back. The overloads with two type parameters test the persist type before
 * the hydrate type, so the first match decides. The maps are private static readonly and are only
 * read after type initialization, so lookups share no mutable state.
 */
using System;
using System.Collections.Generic;
using Cyritor.Shared;
using Cyritor.Shared.DocumentVersion;
using Cyritor.Shared.EditProperties;
using Cyritor.Shared.Issues;
using Cyritor.Shared.PropertyList;
using Cyritor.Shared.SmartView;

namespace Cyritor.Shared.Classes
{
    public class EndpointMapper
    {
        /// <summary>
        /// Checked before SINGLE_DTO_TYPEMAP on single deletes. ProcessDto appears only here and in
        /// the collection map, so this entry is what gives it a single-delete endpoint.
        /// </summary>
        static readonly Dictionary<Type, string> SINGLE_DELETE_TYPEMAP = new Dictionary<Type, string>
        {
            { typeof(ProcessDto),                                   "processnew" },
        };


        /// <summary>
        /// Several types can share one endpoint. For example, CreateProcessDto and UpdateProcessDto
        /// both resolve to "processnew". Which request is meant must therefore come from the
        /// caller, not from this string.
        /// </summary>
        static readonly Dictionary<Type, string> SINGLE_DTO_TYPEMAP = new Dictionary<Type, string>
        {
            { typeof(CreateProcessDto),                             "processnew" },
            { typeof(UpdateProcessDto),                             "processnew" },
            { typeof(UpdateProcessStatusDto),                       "processnew/status" },
            { typeof(UpdateProcessPropertyAssignmentsValuesDto),    "propertyassignment/values" },
            { typeof(UpdateProcessPropertyAssignmentsStatusDto),    "propertyassignment/status" },
            { typeof(ProcessPropertyAssignmentsDto),                "propertyassignment" },
            { typeof(CreateProcessPropertyDefinitionsDto),          "propertydefinition" },
            { typeof(ProcessPropertyDefinitionsDto),                "propertydefinition" },
            { typeof(PropertyListDto),                              "property-list" },
        };


        /// <summary>
        /// Collection endpoints, also used by GetDeleteManyEndpointFromType. A type added here
        /// becomes available for both listing and bulk delete.
        /// </summary>
        static readonly Dictionary<Type, string> MULTI_DTO_TYPEMAP = new Dictionary<Type, string>
        {
            { typeof(CollaboratorDto),              "collaborator" },
            { typeof(ProjectDto),                   "project"},
            { typeof(IssueDto),                     "issue"},
            { typeof(ActivityDto),                  "activities" },
            { typeof(CommentDto),                   "comment" },
            { typeof(RevisionDto),                  "model" },
            { typeof(ModelFileDto),                 "modelfile" },
            { typeof(ShapeDto),                     "shape" },
            { typeof(StyleDto),                     "style" },
            { typeof(GroupDto),                     "group" },
            { typeof(DocumentDto),                  "document"},
            { typeof(ChangeSetDto),                 "changeset" },
            { typeof(PropertyGroupDto),             "propertygroup" },
            { typeof(ViewpointDto),                 "viewpoint"},

            { typeof(DocumentVersionDto),           "documentVersion"},
            { typeof(ProcessDto),                   "processnew" },
            { typeof(SmartViewDto),                 "smartview" },
        };


        public static string GetManyEndpointFromType<T>()
        {
            var type = typeof(T);
            // An unmapped type is a hard error here, unlike the Try… single lookups, which return
            // null.
            if (!MULTI_DTO_TYPEMAP.ContainsKey(type)) throw new NotSupportedException($"For the type \"{type.Name}\" is no endpoint available.");

            return MULTI_DTO_TYPEMAP[type];
        }


        /// <summary>
        /// Persist type wins when both are mapped. For example, &lt;ProcessDto, SmartViewDto&gt;
        /// yields "processnew", not "smartview".
        /// </summary>
        public static string GetManyEndpointFromType<TPersistDto, THydrateDto>()
        {
            var persistType = typeof(TPersistDto);
            if (MULTI_DTO_TYPEMAP.ContainsKey(persistType)) return MULTI_DTO_TYPEMAP[persistType];

            var hydratetype = typeof(THydrateDto);
            if (MULTI_DTO_TYPEMAP.ContainsKey(hydratetype)) return MULTI_DTO_TYPEMAP[hydratetype];

            throw new NotSupportedException($"For none of the types \"{persistType.Name}\" or \"{hydratetype.Name}\" are endpoint available.");
        }


        /// <summary>
        /// Returns null rather than throwing, so callers can fall back to the collection endpoint
        /// when a type has no single one.
        /// </summary>
        public static string TryGetSingleEndpointFromType<T>()
        {
            var type = typeof(T);
            return SINGLE_DTO_TYPEMAP.ContainsKey(type) ? SINGLE_DTO_TYPEMAP[type] : null;
        }


        /// <summary>
        /// Same persist-then-hydrate order as the collection overload, but it returns null when
        /// neither type is mapped.
        /// </summary>
        public static string TryGetSingleEndpointFromType<TPersistDto, THydrateDto>()
        {
            var persistType = typeof(TPersistDto);
            if (SINGLE_DTO_TYPEMAP.ContainsKey(persistType)) return SINGLE_DTO_TYPEMAP[persistType];

            var hydratetype = typeof(THydrateDto);
            if (SINGLE_DTO_TYPEMAP.ContainsKey(hydratetype)) return SINGLE_DTO_TYPEMAP[hydratetype];

            return null;
        }


        /// <summary>
        /// Delete override first, then the general single map. For example, ProcessDto gives
        /// "processnew" from the first map, and UpdateProcessDto falls through to the second.
        /// </summary>
        public static string TryGetDeleteSingleEndpointFromType<THydrateDto>()
        {
            var hydratetype = typeof(THydrateDto);
            if (SINGLE_DELETE_TYPEMAP.ContainsKey(hydratetype)) return SINGLE_DELETE_TYPEMAP[hydratetype];
            if (SINGLE_DTO_TYPEMAP.ContainsKey(hydratetype)) return SINGLE_DTO_TYPEMAP[hydratetype];

            return null;
        }


        /// <summary>
        /// Reads the same map as GetManyEndpointFromType&lt;T&gt; and differs only in the error
        /// message.
        /// </summary>
        public static string GetDeleteManyEndpointFromType<THydrateDto>()
        {
            var hydratetype = typeof(THydrateDto);
            if (MULTI_DTO_TYPEMAP.ContainsKey(hydratetype)) return MULTI_DTO_TYPEMAP[hydratetype];

            throw new NotSupportedException($"For the type \"{hydratetype.Name}\" is no delete endpoint available.");
        }
    }
}
