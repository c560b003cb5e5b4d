public static class NoUrl {
    /// <summary>
    /// Shows more apps through NoChartboost; does nothing when there is none.
    /// </summary>
    public static void ShowMoreApps() {
        if(NoChartboost.sInstance != null) NoChartboost.sInstance.ShowMore();
    }
}
