/*
 * Declares protobuf-net data records, each paired with a wrapper class whose only member, field 1,
 * is a repeated list of those records. Some records nest further lists: task rewards inside tasks,
 * bounds inside robot distributions, resource entries inside robots, and buttons, scrollers and
 * talk lines inside guides. Integer properties do not hold their value directly; each reads and
 * writes m_value on its own EvalueInit instance. Repeated integer fields are first filled in a
 * plain List<int> and then exposed through a lazily built EvalueListInt. There is no logic beyond
 * accessors: protobuf-net creates each instance, calls the setters, and appends to the get-only
 * lists it reads through the getters.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;
using System.ComponentModel;

namespace zenrelin
{
    /// <summary>
    /// The wire field numbers in the ProtoMember attributes identify each value in encoded data, so
    /// renumbering or reusing one changes how existing data decodes; the Name values only label the
    /// fields.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResTask")]
    public class ResTask : IExtensible
    {
        /// <summary>
        /// Allocated at construction so the ID accessors can reach m_value on a fresh instance
        /// before any value has been read in.
        /// </summary>
        private EvalueInit _ID = new EvalueInit();
        /// <summary>
        /// IsRequired makes protobuf-net write this value even when it is zero, and TwosComplement
        /// encodes it as a plain varint, so a negative value such as -1 takes ten bytes on the
        /// wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }
        private EvalueInit _Classify = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"Classify", DataFormat = DataFormat.TwosComplement)]
        public int Classify
        {
            get { return _Classify.m_value; }
            set { _Classify.m_value = value; }
        }
        private EvalueInit _AppearLevel = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"AppearLevel", DataFormat = DataFormat.TwosComplement)]
        public int AppearLevel
        {
            get { return _AppearLevel.m_value; }
            set { _AppearLevel.m_value = value; }
        }
        private EvalueInit _Series = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"Series", DataFormat = DataFormat.TwosComplement)]
        public int Series
        {
            get { return _Series.m_value; }
            set { _Series.m_value = value; }
        }
        private EvalueInit _Star = new EvalueInit();
        [ProtoMember(5, IsRequired = true, Name = @"Star", DataFormat = DataFormat.TwosComplement)]
        public int Star
        {
            get { return _Star.m_value; }
            set { _Star.m_value = value; }
        }
        /// <summary>
        /// A plain bool with no EvalueInit wrapper; it stays false until set or read in.
        /// </summary>
        private bool _DisplayWhenFinish;
        /// <summary>
        /// Unlike the other fields this one is optional with a default of false, so protobuf-net
        /// omits it when false and leaves it false when it is absent from the input.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name = @"DisplayWhenFinish", DataFormat = DataFormat.Default), DefaultValue(false)]
        public bool DisplayWhenFinish
        {
            get { return _DisplayWhenFinish; }
            set { _DisplayWhenFinish = value; }
        }
        /// <summary>
        /// No initializer, so Description is null until a setter or the deserializer assigns it.
        /// </summary>
        private string _Description;
        [ProtoMember(7, IsRequired = true, Name = @"Description", DataFormat = DataFormat.Default)]
        public string Description
        {
            get { return _Description; }
            set { _Description = value; }
        }
        private EvalueInit _Type = new EvalueInit();
        [ProtoMember(8, IsRequired = true, Name = @"Type", DataFormat = DataFormat.TwosComplement)]
        public int Type
        {
            get { return _Type.m_value; }
            set { _Type.m_value = value; }
        }
        /// <summary>
        /// Readonly backing store that the Args getter hands out while it is empty, so values
        /// appended to it, for example by the deserializer, land here.
        /// </summary>
        private readonly List<int> _Args = new List<int>();
        /// <summary>
        /// Starts as a default EvalueListInt; the Args getter reads its m_value.Count, so that
        /// default must expose a non-null list for the getter to work.
        /// </summary>
        private EvalueListInt _ArgsEvalue = new EvalueListInt();
        /// <summary>
        /// There is no setter, so protobuf-net fills this repeated field by reading the getter and
        /// appending to the list it returns.
        /// </summary>
        [ProtoMember(9, Name = @"Args", DataFormat = DataFormat.TwosComplement)]
        public List<int> Args
        {
            // Chooses which list to return from the state of the two backing stores; for example,
            // after 3 and 5 are appended to the empty _Args, the next read builds _ArgsEvalue from
            // {3, 5} and returns its list, and later reads return that same list.
            get
            {
                // While nothing is stored, the raw list itself is returned, so a caller appending
                // to it fills _Args rather than the EvalueListInt.
                if (_Args.Count == 0)
                {
                    return _Args;
                }
                // Builds the EvalueListInt only once _Args has items; if the returned list is
                // later emptied, the next read builds it again from _Args.
                if (_ArgsEvalue.m_value.Count == 0)
                {
                    // Replaces the field with a new EvalueListInt constructed from _Args; any list
                    // handed out earlier from the old instance is no longer the one returned.
                    _ArgsEvalue = new EvalueListInt(_Args);
                }
                // From here on, callers get the EvalueListInt list, not _Args, so items they add
                // go to that list and do not reach _Args.
                return _ArgsEvalue.m_value;
            }
        }

        private EvalueInit _SuggestValue = new EvalueInit();
        [ProtoMember(10, IsRequired = true, Name = @"SuggestValue", DataFormat = DataFormat.TwosComplement)]
        public int SuggestValue
        {
            get { return _SuggestValue.m_value; }
            set { _SuggestValue.m_value = value; }
        }
        /// <summary>
        /// Raw store for PreTasks, filled while empty and then used to build _PreTasksEvalue, the
        /// same way _Args feeds _ArgsEvalue.
        /// </summary>
        private readonly List<int> _PreTasks = new List<int>();
        private EvalueListInt _PreTasksEvalue = new EvalueListInt();
        /// <summary>
        /// Same empty-then-rebuild getter as Args: the raw list is returned until it has items,
        /// then the EvalueListInt copy built from it is returned.
        /// </summary>
        [ProtoMember(11, Name = @"PreTasks", DataFormat = DataFormat.TwosComplement)]
        public List<int> PreTasks
        {
            get
            {
                // An empty _PreTasks is returned itself, so the deserializer's appends reach it
                // before any EvalueListInt exists.
                if (_PreTasks.Count == 0)
                {
                    return _PreTasks;
                }
                // Builds the EvalueListInt the first time it is read with items in _PreTasks, or
                // again if its own list has become empty.
                if (_PreTasksEvalue.m_value.Count == 0)
                {
                    _PreTasksEvalue = new EvalueListInt(_PreTasks);
                }
                return _PreTasksEvalue.m_value;
            }
        }

        private EvalueInit _JumpID = new EvalueInit();
        [ProtoMember(12, IsRequired = true, Name = @"JumpID", DataFormat = DataFormat.TwosComplement)]
        public int JumpID
        {
            get { return _JumpID.m_value; }
            set { _JumpID.m_value = value; }
        }
        private EvalueInit _DropId = new EvalueInit();
        [ProtoMember(13, IsRequired = true, Name = @"DropId", DataFormat = DataFormat.TwosComplement)]
        public int DropId
        {
            get { return _DropId.m_value; }
            set { _DropId.m_value = value; }
        }
        /// <summary>
        /// A nested message list exposed directly; unlike the int lists it has no EvalueListInt
        /// layer, so callers and the deserializer share this one List instance.
        /// </summary>
        private readonly List<ResTaskReward> _TaskReward = new List<ResTaskReward>();
        [ProtoMember(14, Name = @"TaskReward", DataFormat = DataFormat.Default)]
        public List<ResTaskReward> TaskReward
        {
            get { return _TaskReward; }
        }

        /// <summary>
        /// Lower-case name kept as is; it is field 15 on the wire and behaves like the other
        /// required ints.
        /// </summary>
        private EvalueInit _count = new EvalueInit();
        [ProtoMember(15, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count.m_value; }
            set { _count.m_value = value; }
        }
        private EvalueInit _GuideID = new EvalueInit();
        [ProtoMember(16, IsRequired = true, Name = @"GuideID", DataFormat = DataFormat.TwosComplement)]
        public int GuideID
        {
            get { return _GuideID.m_value; }
            set { _GuideID.m_value = value; }
        }
        /// <summary>
        /// Third raw int list in this record, feeding _JumpParamEvalue through the same getter
        /// pattern as Args and PreTasks.
        /// </summary>
        private readonly List<int> _JumpParam = new List<int>();
        private EvalueListInt _JumpParamEvalue = new EvalueListInt();
        [ProtoMember(17, Name = @"JumpParam", DataFormat = DataFormat.TwosComplement)]
        public List<int> JumpParam
        {
            // Returns _JumpParam while empty; once it has items, the first read with an empty
            // _JumpParamEvalue list builds one from it, and that list is returned afterwards.
            get
            {
                if (_JumpParam.Count == 0)
                {
                    return _JumpParam;
                }
                if (_JumpParamEvalue.m_value.Count == 0)
                {
                    _JumpParamEvalue = new EvalueListInt(_JumpParam);
                }
                return _JumpParamEvalue.m_value;
            }
        }

        private EvalueInit _GuideEffect = new EvalueInit();
        [ProtoMember(18, IsRequired = true, Name = @"GuideEffect", DataFormat = DataFormat.TwosComplement)]
        public int GuideEffect
        {
            get { return _GuideEffect.m_value; }
            set { _GuideEffect.m_value = value; }
        }
        /// <summary>
        /// Created lazily by protobuf-net to hold any fields whose numbers this class does not
        /// declare, so they survive a decode and re-encode.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Passing createIfMissing as false returns the current extension, null if none has been
        /// stored, without allocating.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper whose single repeated field 1 carries every ResTask row, so a whole table decodes as
    /// one ResTaskList message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResTaskList")]
    public class ResTaskList : IExtensible
    {
        /// <summary>
        /// Readonly and get-only, so decoded rows are appended to this instance and the reference
        /// never changes.
        /// </summary>
        private readonly List<ResTask> _list = new List<ResTask>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResTask> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One numbered text entry with an integer parameter list; param follows the same raw-list then
    /// EvalueListInt pattern as the ResTask lists.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResSkillLog")]
    public class ResSkillLog : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }
        /// <summary>
        /// The string is stored directly and is null until assigned.
        /// </summary>
        private string _text;
        [ProtoMember(2, IsRequired = true, Name = @"text", DataFormat = DataFormat.Default)]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
        /// <summary>
        /// Raw store for param, returned by the getter while it is empty so that appended values
        /// land here.
        /// </summary>
        private readonly List<int> _param = new List<int>();
        private EvalueListInt _paramEvalue = new EvalueListInt();
        [ProtoMember(3, Name = @"param", DataFormat = DataFormat.TwosComplement)]
        public List<int> param
        {
            // After _param has items, the first read with an empty _paramEvalue list builds one
            // from _param, and later reads return that list instead of _param.
            get
            {
                if (_param.Count == 0)
                {
                    return _param;
                }
                if (_paramEvalue.m_value.Count == 0)
                {
                    _paramEvalue = new EvalueListInt(_param);
                }
                return _paramEvalue.m_value;
            }
        }
        /// <summary>
        /// Holds unknown fields for this record, in the same way as in ResTask.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper carrying all ResSkillLog rows in repeated field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResSkillLogList")]
    public class ResSkillLogList : IExtensible
    {
        private readonly List<ResSkillLog> _list = new List<ResSkillLog>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResSkillLog> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// An id paired with min and max values; the class stores both as given and does not check
    /// their order.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobotBound")]
    public class ResRobotBound : IExtensible
    {
        /// <summary>
        /// Like every int here, the value lives in m_value of a wrapper allocated with the
        /// instance.
        /// </summary>
        private EvalueInit _id = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id.m_value; }
            set { _id.m_value = value; }
        }
        private EvalueInit _min = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"min", DataFormat = DataFormat.TwosComplement)]
        public int min
        {
            get { return _min.m_value; }
            set { _min.m_value = value; }
        }
        private EvalueInit _max = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"max", DataFormat = DataFormat.TwosComplement)]
        public int max
        {
            get { return _max.m_value; }
            set { _max.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs ringmin/ringmax and robotmin/robotmax ranges with a nested list of ResRobotBound
    /// entries; no relation between the ranges and the nested bounds is enforced here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobotDistribution")]
    public class ResRobotDistribution : IExtensible
    {
        private EvalueInit _id = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id.m_value; }
            set { _id.m_value = value; }
        }
        /// <summary>
        /// A required int, so protobuf-net writes it even when it is zero.
        /// </summary>
        private EvalueInit _ringmin = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"ringmin", DataFormat = DataFormat.TwosComplement)]
        public int ringmin
        {
            get { return _ringmin.m_value; }
            set { _ringmin.m_value = value; }
        }
        private EvalueInit _ringmax = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"ringmax", DataFormat = DataFormat.TwosComplement)]
        public int ringmax
        {
            get { return _ringmax.m_value; }
            set { _ringmax.m_value = value; }
        }
        private EvalueInit _robotmin = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"robotmin", DataFormat = DataFormat.TwosComplement)]
        public int robotmin
        {
            get { return _robotmin.m_value; }
            set { _robotmin.m_value = value; }
        }
        private EvalueInit _robotmax = new EvalueInit();
        [ProtoMember(5, IsRequired = true, Name = @"robotmax", DataFormat = DataFormat.TwosComplement)]
        public int robotmax
        {
            get { return _robotmax.m_value; }
            set { _robotmax.m_value = value; }
        }
        /// <summary>
        /// Each entry is a full ResRobotBound message decoded into this shared readonly list.
        /// </summary>
        private readonly List<ResRobotBound> _robot = new List<ResRobotBound>();
        [ProtoMember(6, Name = @"robot", DataFormat = DataFormat.Default)]
        public List<ResRobotBound> robot
        {
            get { return _robot; }
        }

        /// <summary>
        /// Keeps undeclared fields of this record across a round trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper carrying all ResRobotDistribution rows in repeated field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobotDistributionList")]
    public class ResRobotDistributionList : IExtensible
    {
        private readonly List<ResRobotDistribution> _list = new List<ResRobotDistribution>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResRobotDistribution> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Resource entry nested inside ResRobot: an id with count, limit and speed values, all
    /// required ints.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobotResInfo")]
    public class ResRobotResInfo : IExtensible
    {
        private EvalueInit _id = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id.m_value; }
            set { _id.m_value = value; }
        }
        private EvalueInit _count = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"count", DataFormat = DataFormat.TwosComplement)]
        public int count
        {
            get { return _count.m_value; }
            set { _count.m_value = value; }
        }
        /// <summary>
        /// Stored independently of count; nothing here compares the two.
        /// </summary>
        private EvalueInit _limit = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"limit", DataFormat = DataFormat.TwosComplement)]
        public int limit
        {
            get { return _limit.m_value; }
            set { _limit.m_value = value; }
        }
        private EvalueInit _speed = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"speed", DataFormat = DataFormat.TwosComplement)]
        public int speed
        {
            get { return _speed.m_value; }
            set { _speed.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A robot row with scalar settings and a nested list of ResRobotResInfo entries.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobot")]
    public class ResRobot : IExtensible
    {
        private EvalueInit _id = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id.m_value; }
            set { _id.m_value = value; }
        }
        private EvalueInit _power = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"power", DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power.m_value; }
            set { _power.m_value = value; }
        }
        private EvalueInit _troopsid = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"troopsid", DataFormat = DataFormat.TwosComplement)]
        public int troopsid
        {
            get { return _troopsid.m_value; }
            set { _troopsid.m_value = value; }
        }
        /// <summary>
        /// Stored as a raw int; no scale or range is applied by this class.
        /// </summary>
        private EvalueInit _ratio = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"ratio", DataFormat = DataFormat.TwosComplement)]
        public int ratio
        {
            get { return _ratio.m_value; }
            set { _ratio.m_value = value; }
        }
        /// <summary>
        /// Get-only like the other message lists, so the deserializer appends decoded
        /// ResRobotResInfo entries to this instance.
        /// </summary>
        private readonly List<ResRobotResInfo> _res = new List<ResRobotResInfo>();
        [ProtoMember(5, Name = @"res", DataFormat = DataFormat.Default)]
        public List<ResRobotResInfo> res
        {
            get { return _res; }
        }

        private EvalueInit _star = new EvalueInit();
        [ProtoMember(6, IsRequired = true, Name = @"star", DataFormat = DataFormat.TwosComplement)]
        public int star
        {
            get { return _star.m_value; }
            set { _star.m_value = value; }
        }
        private EvalueInit _level = new EvalueInit();
        [ProtoMember(7, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level.m_value; }
            set { _level.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper carrying all ResRobot rows in repeated field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResRobotList")]
    public class ResRobotList : IExtensible
    {
        private readonly List<ResRobot> _list = new List<ResRobot>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResRobot> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A guide button entry nested inside ResGuide; order and finger are required ints and path and
    /// window are plain strings.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResGuideButton")]
    public class ResGuideButton : IExtensible
    {
        private EvalueInit _order = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"order", DataFormat = DataFormat.TwosComplement)]
        public int order
        {
            get { return _order.m_value; }
            set { _order.m_value = value; }
        }
        /// <summary>
        /// Null until assigned; the value is kept as given and not checked here.
        /// </summary>
        private string _path;
        [ProtoMember(2, IsRequired = true, Name = @"path", DataFormat = DataFormat.Default)]
        public string path
        {
            get { return _path; }
            set { _path = value; }
        }
        private string _window;
        [ProtoMember(3, IsRequired = true, Name = @"window", DataFormat = DataFormat.Default)]
        public string window
        {
            get { return _window; }
            set { _window = value; }
        }
        private EvalueInit _finger = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"finger", DataFormat = DataFormat.TwosComplement)]
        public int finger
        {
            get { return _finger.m_value; }
            set { _finger.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Scroller counterpart to ResGuideButton with the extra root and index fields; its field
    /// numbers differ from ResGuideButton's, so the two are not wire-compatible.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResGuideScroller")]
    public class ResGuideScroller : IExtensible
    {
        private string _root;
        [ProtoMember(1, IsRequired = true, Name = @"root", DataFormat = DataFormat.Default)]
        public string root
        {
            get { return _root; }
            set { _root = value; }
        }
        /// <summary>
        /// A required int, written even when zero.
        /// </summary>
        private EvalueInit _index = new EvalueInit();
        [ProtoMember(2, IsRequired = true, Name = @"index", DataFormat = DataFormat.TwosComplement)]
        public int index
        {
            get { return _index.m_value; }
            set { _index.m_value = value; }
        }
        private EvalueInit _order = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"order", DataFormat = DataFormat.TwosComplement)]
        public int order
        {
            get { return _order.m_value; }
            set { _order.m_value = value; }
        }
        private string _window;
        [ProtoMember(4, IsRequired = true, Name = @"window", DataFormat = DataFormat.Default)]
        public string window
        {
            get { return _window; }
            set { _window = value; }
        }
        private string _path;
        [ProtoMember(5, IsRequired = true, Name = @"path", DataFormat = DataFormat.Default)]
        public string path
        {
            get { return _path; }
            set { _path = value; }
        }
        private EvalueInit _finger = new EvalueInit();
        [ProtoMember(6, IsRequired = true, Name = @"finger", DataFormat = DataFormat.TwosComplement)]
        public int finger
        {
            get { return _finger.m_value; }
            set { _finger.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Groups an ID with three repeated members: button entries, scroller entries and talk strings.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResGuide")]
    public class ResGuide : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }
        /// <summary>
        /// Decoded buttons are appended in wire order; sorting by order, if any, is not done here.
        /// </summary>
        private readonly List<ResGuideButton> _button = new List<ResGuideButton>();
        [ProtoMember(2, Name = @"button", DataFormat = DataFormat.Default)]
        public List<ResGuideButton> button
        {
            get { return _button; }
        }

        private readonly List<ResGuideScroller> _scroller = new List<ResGuideScroller>();
        [ProtoMember(3, Name = @"scroller", DataFormat = DataFormat.Default)]
        public List<ResGuideScroller> scroller
        {
            get { return _scroller; }
        }

        /// <summary>
        /// A repeated string field, also get-only, so decoded strings are appended to this list.
        /// </summary>
        private readonly List<string> _talk = new List<string>();
        [ProtoMember(4, Name = @"talk", DataFormat = DataFormat.Default)]
        public List<string> talk
        {
            get { return _talk; }
        }

        /// <summary>
        /// Holds undeclared fields for the guide record.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper carrying all ResGuide rows in repeated field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResGuideList")]
    public class ResGuideList : IExtensible
    {
        private readonly List<ResGuide> _list = new List<ResGuide>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResGuide> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A text entry with an integer weight and a minLV/maxLV pair; no relation between these values
    /// is checked here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResLoadingText")]
    public class ResLoadingText : IExtensible
    {
        private EvalueInit _ID = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"ID", DataFormat = DataFormat.TwosComplement)]
        public int ID
        {
            get { return _ID.m_value; }
            set { _ID.m_value = value; }
        }
        private string _describe;
        [ProtoMember(2, IsRequired = true, Name = @"describe", DataFormat = DataFormat.Default)]
        public string describe
        {
            get { return _describe; }
            set { _describe = value; }
        }
        /// <summary>
        /// Kept as a raw int like the others; any use of it lies outside this class.
        /// </summary>
        private EvalueInit _weight = new EvalueInit();
        [ProtoMember(3, IsRequired = true, Name = @"weight", DataFormat = DataFormat.TwosComplement)]
        public int weight
        {
            get { return _weight.m_value; }
            set { _weight.m_value = value; }
        }
        /// <summary>
        /// minLV and maxLV are independent required ints, and nothing here checks that minLV is not
        /// above maxLV.
        /// </summary>
        private EvalueInit _minLV = new EvalueInit();
        [ProtoMember(4, IsRequired = true, Name = @"minLV", DataFormat = DataFormat.TwosComplement)]
        public int minLV
        {
            get { return _minLV.m_value; }
            set { _minLV.m_value = value; }
        }
        private EvalueInit _maxLV = new EvalueInit();
        [ProtoMember(5, IsRequired = true, Name = @"maxLV", DataFormat = DataFormat.TwosComplement)]
        public int maxLV
        {
            get { return _maxLV.m_value; }
            set { _maxLV.m_value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"ResLoadingTextList")]
    public class ResLoadingTextList : IExtensible
    {
        private readonly List<ResLoadingText> _list = new List<ResLoadingText>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResLoadingText> list
        {
            get { return _list; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// An id with two plain strings, familyname and name, each null until assigned.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResNameRandom")]
    public class ResNameRandom : IExtensible
    {
        private EvalueInit _id = new EvalueInit();
        [ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = DataFormat.TwosComplement)]
        public int id
        {
            get { return _id.m_value; }
            set { _id.m_value = value; }
        }
        private string _familyname;
        [ProtoMember(2, IsRequired = true, Name = @"familyname", DataFormat = DataFormat.Default)]
        public string familyname
        {
            get { return _familyname; }
            set { _familyname = value; }
        }
        private string _name;
        [ProtoMember(3, IsRequired = true, Name = @"name", DataFormat = DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper carrying all ResNameRandom rows in repeated field 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"ResNameRandomList")]
    public class ResNameRandomList : IExtensible
    {
        private readonly List<ResNameRandom> _list = new List<ResNameRandom>();
        [ProtoMember(1, Name = @"list", DataFormat = DataFormat.Default)]
        public List<ResNameRandom> list
        {
            get { return _list; }
        }

        /// <summary>
        /// Keeps undeclared fields of the list message, so unknown top-level fields survive a round
        /// trip.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
