using System;

[Serializable]
public class UipRecordUserInfo : UiPage
{
}
