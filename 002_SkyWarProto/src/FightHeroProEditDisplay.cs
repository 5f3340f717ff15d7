/*
 * Empty step type that inherits the base Display unchanged.
 */
using SkyWarProto;

internal class FightHeroProEditDisplay:FightBaseDisplay {
}
