/*
 * Makes two plain Lock calls and one keyed lock, then one plain Unlock. The locker opens only when
 * the same key object is unlocked; a fresh object does not open it.
 */
using Xunit;

public class LockerRuleTests
{
    [Fact]
    public void StaysLockedWhileAnyKeyIsHeld()
    {
        var locker = new Locker();
        var key = new object();
        locker.Lock();
        locker.Lock();
        locker.Lock(key);
        locker.Unlock();
        Assert.True(locker.isLocked);
        locker.Unlock(new object());
        Assert.True(locker.isLocked);
        locker.Unlock(key);
        Assert.False(locker.isLocked);
    }
}
