/*
 * Declares protobuf-net message contracts for game record tables and their containers. Six record
 * types (ResHero, ResHeroLevel, ResHeroCombine, ResHeroWakeUp, ResBuildingRecruit, ResRatedrop)
 * each have a matching *List class whose only member, field 1, is a repeated list of that record.
 * ResHeroSkill and RateDropItem appear only nested inside ResHeroWakeUp.Skill and
 * ResRatedrop.items. Every int property stores its value in an EvalueInit wrapper's m_value, and
 * each repeated int field is lazily wrapped in an EvalueListInt on its first non-empty read. Each
 * class implements IExtensible so protobuf-net can keep unrecognised fields with the instance.
 */
namespace zenrelin {
  /// <summary>
  /// The Name given to ProtoContract is the message name protobuf-net reports for this type; the
  /// wire format itself identifies members only by their field numbers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHero")]
  public class ResHero : global::ProtoBuf.IExtensible {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor, so every field
    /// initializer below runs before any decoded value is applied.
    /// </summary>
    public ResHero() {}
    
    /// <summary>
    /// Each int property keeps its value in an EvalueInit instance created here, so the accessors
    /// never see a null wrapper; reads and writes go through the wrapper's m_value rather than a
    /// plain int field.
    /// </summary>
    private EvalueInit _ID = new EvalueInit();
    /// <summary>
    /// Field number 1 is the wire identity of ID, so renumbering breaks existing data. IsRequired
    /// makes protobuf-net write the field even when it holds the default value. TwosComplement
    /// writes a plain varint, so small positives take one byte but a negative such as -1 takes ten
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    /// <summary>
    /// String fields have no wrapper and stay null until assigned or decoded.
    /// </summary>
    private string _Name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Name {
      get { return _Name; }
      set { _Name = value; }
    }
    private EvalueInit _Race = new EvalueInit();
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Race", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Race {
      get { return _Race.m_value; }
      set { _Race.m_value = value; }
    }
    private EvalueInit _Home = new EvalueInit();
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Home", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Home {
      get { return _Home.m_value; }
      set { _Home.m_value = value; }
    }
    private EvalueInit _QualityID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"QualityID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int QualityID {
      get { return _QualityID.m_value; }
      set { _QualityID.m_value = value; }
    }
    private EvalueInit _Occupation = new EvalueInit();
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Occupation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Occupation {
      get { return _Occupation.m_value; }
      set { _Occupation.m_value = value; }
    }
    private EvalueInit _Star = new EvalueInit();
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Star {
      get { return _Star.m_value; }
      set { _Star.m_value = value; }
    }
    /// <summary>
    /// Ratio is an embedded ResHeroAttr message; it holds no instance until one is assigned or
    /// decoded.
    /// </summary>
    private ResHeroAttr _Ratio;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Ratio", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ResHeroAttr Ratio {
      get { return _Ratio; }
      set { _Ratio = value; }
    }
    private EvalueInit _Exp = new EvalueInit();
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Exp {
      get { return _Exp.m_value; }
      set { _Exp.m_value = value; }
    }
    private EvalueInit _Score = new EvalueInit();
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Score {
      get { return _Score.m_value; }
      set { _Score.m_value = value; }
    }
    /// <summary>
    /// Raw backing list for repeated field 11. It is readonly, so the property exposes it through a
    /// getter only, and protobuf-net appends decoded elements to the list the getter returns.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _Combination = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Holds the EvalueListInt built from _Combination on the first read that finds elements; until
    /// then it is the default instance.
    /// </summary>
    private EvalueListInt _CombinationEvalue = new EvalueListInt();
    /// <summary>
    /// No IsRequired and no IsPacked: an empty list writes nothing, and a list such as [3, 5] is
    /// written as two separate field-11 entries rather than one packed block.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, Name=@"Combination", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> Combination {
      get { 
        // While the raw list is empty, the getter returns the raw list itself. That is the object
        // protobuf-net adds to during decoding, so decoded elements land in _Combination.
        if(_Combination.Count == 0) return _Combination; 
        // On the first read that finds elements, for example after decoding [3, 5], a new
        // EvalueListInt is built from the raw list. Later reads skip the rebuild for as long as
        // the wrapper's m_value is non-empty.
        if(_CombinationEvalue.m_value.Count == 0) _CombinationEvalue = new EvalueListInt(_Combination); /* 激活属性 */
        // Once the wrapper exists, callers and the serializer get the wrapper's list rather than
        // _Combination, so later reads and writes go through the wrapper's m_value.
        return _CombinationEvalue.m_value; 
      }
    }
    
    private string _History;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"History", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string History {
      get { return _History; }
      set { _History = value; }
    }
    private EvalueInit _Slot = new EvalueInit();
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"Slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Slot {
      get { return _Slot.m_value; }
      set { _Slot.m_value = value; }
    }
    /// <summary>
    /// Soul is an embedded ResIdNum message with the same null-until-assigned behaviour as Ratio.
    /// </summary>
    private ResIdNum _Soul;
    [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"Soul", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ResIdNum Soul {
      get { return _Soul; }
      set { _Soul = value; }
    }
    private string _Model;
    [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"Model", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Model {
      get { return _Model; }
      set { _Model = value; }
    }
    private string _Icon;
    [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Icon {
      get { return _Icon; }
      set { _Icon = value; }
    }
    private EvalueInit _Scale = new EvalueInit();
    [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name=@"Scale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Scale {
      get { return _Scale.m_value; }
      set { _Scale.m_value = value; }
    }
    private string _talkDemand;
    [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name=@"talkDemand", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string talkDemand {
      get { return _talkDemand; }
      set { _talkDemand = value; }
    }
    /// <summary>
    /// talkOk is a repeated string field. Unlike the int lists, it has no wrapper, and the getter
    /// always returns the raw readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _talkOk = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(19, Name=@"talkOk", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> talkOk {
      get { return _talkOk; }
    }
    
    /// <summary>
    /// talkNo follows the same getter-only, unwrapped pattern as talkOk under field 20.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _talkNo = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(20, Name=@"talkNo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> talkNo {
      get { return _talkNo; }
    }
    
    /// <summary>
    /// The fields from 21 onward follow the same EvalueInit pattern as ID. Adding new fields needs
    /// unused numbers so older data still decodes.
    /// </summary>
    private EvalueInit _InquiryX = new EvalueInit();
    [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name=@"InquiryX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int InquiryX {
      get { return _InquiryX.m_value; }
      set { _InquiryX.m_value = value; }
    }
    private EvalueInit _InquiryY = new EvalueInit();
    [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name=@"InquiryY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int InquiryY {
      get { return _InquiryY.m_value; }
      set { _InquiryY.m_value = value; }
    }
    private EvalueInit _SequenceId = new EvalueInit();
    [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name=@"SequenceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SequenceId {
      get { return _SequenceId.m_value; }
      set { _SequenceId.m_value = value; }
    }
    private EvalueInit _PveX = new EvalueInit();
    [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name=@"PveX", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PveX {
      get { return _PveX.m_value; }
      set { _PveX.m_value = value; }
    }
    private EvalueInit _PveY = new EvalueInit();
    [global::ProtoBuf.ProtoMember(25, IsRequired = true, Name=@"PveY", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PveY {
      get { return _PveY.m_value; }
      set { _PveY.m_value = value; }
    }
    private EvalueInit _PveScale = new EvalueInit();
    [global::ProtoBuf.ProtoMember(26, IsRequired = true, Name=@"PveScale", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int PveScale {
      get { return _PveScale.m_value; }
      set { _PveScale.m_value = value; }
    }
    /// <summary>
    /// Holds the fields protobuf-net read but could not match to a member. It is created on demand
    /// and lets those fields be written back out when the object is serialized again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Delegates to protobuf-net's Extensible helper. With createIfMissing false it can return null
    /// when nothing unknown was read; with true it allocates the store into extensionObject.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container message whose single repeated field 1 carries ResHero records. Each element is
  /// written as its own length-prefixed embedded message.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroList")]
  public class ResHeroList : global::ProtoBuf.IExtensible {
    public ResHeroList() {}
    
    /// <summary>
    /// Getter-only readonly list, so decoding appends to this instance, and decoding into an
    /// existing container adds to any records already present.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResHero> _list = new global::System.Collections.Generic.List<ResHero>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResHero> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Per-level record: field 2 embeds a ResHeroAttr, and the remaining members are
  /// EvalueInit-backed ints numbered 1, 3, 4 and 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroLevel")]
  public class ResHeroLevel : global::ProtoBuf.IExtensible {
    public ResHeroLevel() {}
    
    private EvalueInit _ID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    /// <summary>
    /// Attr is an embedded message reference that starts null, like ResHero.Ratio.
    /// </summary>
    private ResHeroAttr _Attr;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ResHeroAttr Attr {
      get { return _Attr; }
      set { _Attr = value; }
    }
    private EvalueInit _Exp = new EvalueInit();
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Exp {
      get { return _Exp.m_value; }
      set { _Exp.m_value = value; }
    }
    private EvalueInit _Score = new EvalueInit();
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Score {
      get { return _Score.m_value; }
      set { _Score.m_value = value; }
    }
    private EvalueInit _Physical = new EvalueInit();
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Physical", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Physical {
      get { return _Physical.m_value; }
      set { _Physical.m_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container for ResHeroLevel records, with the same getter-only list and extension store as
  /// ResHeroList.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroLevelList")]
  public class ResHeroLevelList : global::ProtoBuf.IExtensible {
    public ResHeroLevelList() {}
    
    private readonly global::System.Collections.Generic.List<ResHeroLevel> _list = new global::System.Collections.Generic.List<ResHeroLevel>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResHeroLevel> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Record with two wrapped ints, a description string, a repeated int Parameter list and a
  /// wrapped Properties int, numbered 1 to 5.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroCombine")]
  public class ResHeroCombine : global::ProtoBuf.IExtensible {
    public ResHeroCombine() {}
    
    private EvalueInit _ID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    private EvalueInit _Type = new EvalueInit();
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Type {
      get { return _Type.m_value; }
      set { _Type.m_value = value; }
    }
    private string _Describe;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Describe", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Describe {
      get { return _Describe; }
      set { _Describe = value; }
    }
    /// <summary>
    /// Raw backing list for repeated field 4; protobuf-net fills it through the getter while it is
    /// still empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _Parameter = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Wrapper for Parameter, built from _Parameter on the first non-empty read.
    /// </summary>
    private EvalueListInt _ParameterEvalue = new EvalueListInt();
    [global::ProtoBuf.ProtoMember(4, Name=@"Parameter", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> Parameter {
      get { 
        // Same lazy scheme as ResHero.Combination: while the list is empty, the raw list is
        // returned so decoding fills _Parameter.
        if(_Parameter.Count == 0) return _Parameter; 
        // A list decoded as, for example, [10, 20, 30] is wrapped once here; later reads return
        // the wrapper's list without rebuilding it.
        if(_ParameterEvalue.m_value.Count == 0) _ParameterEvalue = new EvalueListInt(_Parameter); /* 激活属性 */
        return _ParameterEvalue.m_value; 
      }
    }
    
    private EvalueInit _Properties = new EvalueInit();
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Properties", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Properties {
      get { return _Properties.m_value; }
      set { _Properties.m_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container for ResHeroCombine records under repeated field 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroCombineList")]
  public class ResHeroCombineList : global::ProtoBuf.IExtensible {
    public ResHeroCombineList() {}
    
    private readonly global::System.Collections.Generic.List<ResHeroCombine> _list = new global::System.Collections.Generic.List<ResHeroCombine>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResHeroCombine> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Nested record used only inside ResHeroWakeUp.Skill; it has no list container of its own. Its
  /// members use lowercase names, which are also the contract member names.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroSkill")]
  public class ResHeroSkill : global::ProtoBuf.IExtensible {
    public ResHeroSkill() {}
    
    private EvalueInit _id = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id.m_value; }
      set { _id.m_value = value; }
    }
    private string _desc;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string desc {
      get { return _desc; }
      set { _desc = value; }
    }
    private string _name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string name {
      get { return _name; }
      set { _name = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Record that embeds other messages: SkillLevel is a repeated int, Skill holds ResHeroSkill
  /// messages and Cost holds ResCost messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroWakeUp")]
  public class ResHeroWakeUp : global::ProtoBuf.IExtensible {
    public ResHeroWakeUp() {}
    
    private EvalueInit _ID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    private EvalueInit _Star = new EvalueInit();
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Star {
      get { return _Star.m_value; }
      set { _Star.m_value = value; }
    }
    private EvalueInit _UnlockLevel = new EvalueInit();
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"UnlockLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UnlockLevel {
      get { return _UnlockLevel.m_value; }
      set { _UnlockLevel.m_value = value; }
    }
    /// <summary>
    /// Raw backing list for repeated field 4, decoded through the getter while it is still empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _SkillLevel = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Wrapper for SkillLevel, created from _SkillLevel on the first read that finds elements.
    /// </summary>
    private EvalueListInt _SkillLevelEvalue = new EvalueListInt();
    [global::ProtoBuf.ProtoMember(4, Name=@"SkillLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> SkillLevel {
      get { 
        // While nothing has been decoded, the getter returns the raw list so protobuf-net appends
        // to _SkillLevel.
        if(_SkillLevel.Count == 0) return _SkillLevel; 
        // A decoded list such as [1, 2, 2] is wrapped once here; the check on m_value.Count keeps
        // later reads from building a new wrapper.
        if(_SkillLevelEvalue.m_value.Count == 0) _SkillLevelEvalue = new EvalueListInt(_SkillLevel); /* 激活属性 */
        return _SkillLevelEvalue.m_value; 
      }
    }
    
    /// <summary>
    /// Each Skill entry is an embedded ResHeroSkill message; decoding constructs one ResHeroSkill
    /// per field-5 entry and appends it to this readonly list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResHeroSkill> _Skill = new global::System.Collections.Generic.List<ResHeroSkill>();
    [global::ProtoBuf.ProtoMember(5, Name=@"Skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResHeroSkill> Skill {
      get { return _Skill; }
    }
    
    private EvalueInit _AttrRatio = new EvalueInit();
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"AttrRatio", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int AttrRatio {
      get { return _AttrRatio.m_value; }
      set { _AttrRatio.m_value = value; }
    }
    private EvalueInit _CombatAdd = new EvalueInit();
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"CombatAdd", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int CombatAdd {
      get { return _CombatAdd.m_value; }
      set { _CombatAdd.m_value = value; }
    }
    /// <summary>
    /// Cost entries are embedded ResCost messages appended through the getter, like Skill. No
    /// EvalueListInt wrapper applies to message lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ResCost> _Cost = new global::System.Collections.Generic.List<ResCost>();
    [global::ProtoBuf.ProtoMember(8, Name=@"Cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResCost> Cost {
      get { return _Cost; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container for ResHeroWakeUp records under repeated field 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResHeroWakeUpList")]
  public class ResHeroWakeUpList : global::ProtoBuf.IExtensible {
    public ResHeroWakeUpList() {}
    
    private readonly global::System.Collections.Generic.List<ResHeroWakeUp> _list = new global::System.Collections.Generic.List<ResHeroWakeUp>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResHeroWakeUp> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Record of ten EvalueInit-backed ints numbered 1 to 10, all marked IsRequired, so each is
  /// always written, including zeros.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResBuildingRecruit")]
  public class ResBuildingRecruit : global::ProtoBuf.IExtensible {
    public ResBuildingRecruit() {}
    
    private EvalueInit _ID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    /// <summary>
    /// Stored as a plain int identifier; nothing in this class looks it up or checks it against
    /// another table.
    /// </summary>
    private EvalueInit _GoldRatedropID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GoldRatedropID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GoldRatedropID {
      get { return _GoldRatedropID.m_value; }
      set { _GoldRatedropID.m_value = value; }
    }
    private EvalueInit _GoldMaterialId = new EvalueInit();
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GoldMaterialId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GoldMaterialId {
      get { return _GoldMaterialId.m_value; }
      set { _GoldMaterialId.m_value = value; }
    }
    private EvalueInit _GoldMaterialNum = new EvalueInit();
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"GoldMaterialNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GoldMaterialNum {
      get { return _GoldMaterialNum.m_value; }
      set { _GoldMaterialNum.m_value = value; }
    }
    private EvalueInit _DiamondRatedropID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"DiamondRatedropID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DiamondRatedropID {
      get { return _DiamondRatedropID.m_value; }
      set { _DiamondRatedropID.m_value = value; }
    }
    private EvalueInit _DiamondMaterialId = new EvalueInit();
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"DiamondMaterialId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DiamondMaterialId {
      get { return _DiamondMaterialId.m_value; }
      set { _DiamondMaterialId.m_value = value; }
    }
    private EvalueInit _DiamondMaterialNum = new EvalueInit();
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"DiamondMaterialNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int DiamondMaterialNum {
      get { return _DiamondMaterialNum.m_value; }
      set { _DiamondMaterialNum.m_value = value; }
    }
    /// <summary>
    /// Goldunlockhero and highrankinghero keep their odd casing because the contract Name strings
    /// must match them for schema output.
    /// </summary>
    private EvalueInit _Goldunlockhero = new EvalueInit();
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Goldunlockhero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Goldunlockhero {
      get { return _Goldunlockhero.m_value; }
      set { _Goldunlockhero.m_value = value; }
    }
    private EvalueInit _highrankinghero = new EvalueInit();
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"highrankinghero", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int highrankinghero {
      get { return _highrankinghero.m_value; }
      set { _highrankinghero.m_value = value; }
    }
    private EvalueInit _HeroRatedropID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"HeroRatedropID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int HeroRatedropID {
      get { return _HeroRatedropID.m_value; }
      set { _HeroRatedropID.m_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container for ResBuildingRecruit records under repeated field 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResBuildingRecruitList")]
  public class ResBuildingRecruitList : global::ProtoBuf.IExtensible {
    public ResBuildingRecruitList() {}
    
    private readonly global::System.Collections.Generic.List<ResBuildingRecruit> _list = new global::System.Collections.Generic.List<ResBuildingRecruit>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResBuildingRecruit> list {
      get { return _list; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Nested record used only inside ResRatedrop.items, with three EvalueInit-backed ints: id, num
  /// and rate.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"RateDropItem")]
  public class RateDropItem : global::ProtoBuf.IExtensible {
    public RateDropItem() {}
    
    private EvalueInit _id = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id {
      get { return _id.m_value; }
      set { _id.m_value = value; }
    }
    private EvalueInit _num = new EvalueInit();
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num {
      get { return _num.m_value; }
      set { _num.m_value = value; }
    }
    /// <summary>
    /// rate is stored as a raw int; no code in this class scales, sums or range-checks it.
    /// </summary>
    private EvalueInit _rate = new EvalueInit();
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rate {
      get { return _rate.m_value; }
      set { _rate.m_value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Record pairing an ID and a judge value with a repeated list of RateDropItem entries.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResRatedrop")]
  public class ResRatedrop : global::ProtoBuf.IExtensible {
    public ResRatedrop() {}
    
    private EvalueInit _ID = new EvalueInit();
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ID {
      get { return _ID.m_value; }
      set { _ID.m_value = value; }
    }
    /// <summary>
    /// judge is kept as a plain wrapped int; this class places no rule on its value.
    /// </summary>
    private EvalueInit _judge = new EvalueInit();
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"judge", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int judge {
      get { return _judge.m_value; }
      set { _judge.m_value = value; }
    }
    /// <summary>
    /// Each items entry is decoded as an embedded RateDropItem and appended to this readonly list,
    /// in the order the entries appear in the data.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RateDropItem> _items = new global::System.Collections.Generic.List<RateDropItem>();
    [global::ProtoBuf.ProtoMember(3, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RateDropItem> items {
      get { return _items; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Container for ResRatedrop records under repeated field 1, with the same getter-only list
  /// pattern as the other containers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ResRatedropList")]
  public class ResRatedropList : global::ProtoBuf.IExtensible {
    public ResRatedropList() {}
    
    private readonly global::System.Collections.Generic.List<ResRatedrop> _list = new global::System.Collections.Generic.List<ResRatedrop>();
    [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ResRatedrop> list {
      get { return _list; }
    }
    /// <summary>
    /// As in every class here, unknown fields found while decoding this container are kept in this
    /// store instead of being dropped.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
