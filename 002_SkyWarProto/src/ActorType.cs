using System;public enum ActorType{None=-1,Building=0,Pawn=1,Hero=2,WorldBuilding=3,WorldTroop=4,WorldMine=5,Count=6,}
