public enum OmikujiResultType {
    VeryGood,
    Good,
    Bad,
    Cat,
}
