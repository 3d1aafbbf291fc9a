/*
 * Fires shots for a turret by reusing missiles from Game1's shared missiles pool instead of
 * creating new ones. Each Fire method walks that pool in order and takes the first dead missiles
 * it finds, one per shot. It resets each one's counter, collision radius, team, type, velocity,
 * position and rotation before marking it alive. Direction comes from GetMissileMuzzleVelocity,
 * which combines the turret's yaw and pitch with an extra yaw in degrees to give a vector of
 * length missilePower. The spawn point sits MLMuzzleOffset units out along such a direction. If
 * the pool has too few dead missiles, fewer shots leave and the method returns without error.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Bullet_Trap
{
    public class Firing : gameComponent
    {
        /// <summary>
        /// Distance from the turret's position to where a missile appears: with 10, a shot spawns
        /// 10 units out from the turret along its aim.
        /// </summary>
        public float MLMuzzleOffset = 10;
        /// <summary>
        /// Length of every muzzle velocity vector: the direction is normalised and then multiplied
        /// by this value.
        /// </summary>
        public float missilePower = 5;
        /// <summary>
        /// Angle in degrees between neighbouring shots of the spread weapons. With 10, Trishot
        /// fires at -10, 0 and +10 degrees, and Shotgun fires at -20 to +20 in steps of 10.
        /// </summary>
        public float MLMuzzleSpread = 10;
        public Missile[] missiles;
        public Firing(Game game)
            : base(game)
        {
            // Sets this component's own model to the standard bullet model from Game1's model
            // store; the pooled missiles are not given a model here.
            this.model = ((Game1)Game).modelDump.StdBullet;
        }
        /// <summary>
        /// Reuses the first dead missile in the pool as a single straight type 1 shot along the
        /// turret's aim, and stores delagate as both its team and its flag. The return after the
        /// first match stops the scan, so at most one missile is used, and nothing fires if every
        /// missile is alive.
        /// </summary>
        public void FireBullet(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 1;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Follows the same single-shot path as FireBullet, but the missile gets type 7 and a
        /// counter starting at 4 instead of 0.
        /// </summary>
        public void FireShock(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 4;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 7;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Fires three type 2 missiles that all fly along the turret's aim, spawned at points 10
        /// units out at -40, 0 and +40 degrees so they travel side by side. At 40 degrees a point
        /// lies about 6.4 units to the side and 7.7 forward.
        /// </summary>
        public void FireTriParrellel(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    // The fired count selects which shot a dead missile receives. A claimed
                    // missile is already alive, so the fired == 1 check below skips it in the same
                    // iteration. Each missile takes at most one shot, and the next dead one in the
                    // pool takes the next.
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 2;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePositionOffset(-40, turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 1)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 2;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePositionOffset(0, turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 2)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 2;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePositionOffset(40, turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        // Returning after the last shot ends the scan. If the pool runs out first,
                        // the loop just finishes with the shots already placed.
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Fires three type 3 missiles from one muzzle point, turned -MLMuzzleSpread, 0 and
        /// +MLMuzzleSpread degrees from the turret's aim. Each side missile's yaw rotation is
        /// turned by the same angle, converted to radians, so its model faces the way it travels.
        /// </summary>
        public void FireTrishot(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 3;
                        // With a spread of 10 and a power of 5, this velocity points 10 degrees
                        // off the aim, about 0.87 sideways and 4.92 forward.
                        missile.velocity = GetMissileMuzzleVelocity(-MLMuzzleSpread, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y - MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 1)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 3;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 2)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 3;
                        missile.velocity = GetMissileMuzzleVelocity(MLMuzzleSpread, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y + MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Fires five missiles from one muzzle point, with velocities turned -2, -1, 0, +1 and +2
        /// times MLMuzzleSpread degrees (-20 to +20 at the default 10). In that order they get
        /// types 3, 7, 3, 7 and 2.
        /// </summary>
        public void FireShotgun(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 3;
                        missile.velocity = GetMissileMuzzleVelocity(-MLMuzzleSpread * 2, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y - MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 1)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 7;
                        missile.velocity = GetMissileMuzzleVelocity(-MLMuzzleSpread, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y - MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 2)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 3;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 3)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 7;
                        missile.velocity = GetMissileMuzzleVelocity(MLMuzzleSpread, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y + MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                    }
                }
                if (fired == 4)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 2;
                        missile.velocity = GetMissileMuzzleVelocity(MLMuzzleSpread * 2, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = new Vector3(turret.rotation.X, turret.rotation.Y + MathHelper.ToRadians(MLMuzzleSpread), turret.rotation.Z);
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Single type 4 shot with a collision sphere radius of 10 instead of 1 and a counter
        /// starting at -4, the only launcher here that starts it below zero.
        /// </summary>
        public void FireFatCannon(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = -4;
                        missile.colSphere.Radius = 10;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 4;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Single type 5 shot whose counter starts at 4, like FireShock; otherwise it is set up as
        /// in FireBullet.
        /// </summary>
        public void FireExplosive(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 4;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 5;
                        missile.velocity = GetMissileMuzzleVelocity(0, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Single type 6 shot fired at a small random angle off the turret's aim.
        /// </summary>
        public void FireWallCannon(gameComponent turret, int delagate)
        {
            int fired = 0;
            foreach (Missile missile in ((Game1)Game).missiles)
            {
                if (fired == 0)
                {
                    if (!missile.alive)
                    {
                        missile.counter = 0;
                        missile.colSphere.Radius = 1;
                        missile.bulletTeam = delagate;
                        missile.bulletType = missile.bulletType = 6;
                        // r.Next(-600, 600) gives -600 to 599, and integer division by 100
                        // truncates toward zero, so the angle is a whole number from -6 to 5
                        // degrees. 0 is the most likely, since -99 through 99 all give 0, while -6
                        // comes only from -600.
                        missile.velocity = GetMissileMuzzleVelocity(((Game1)Game).r.Next(-600, 600) / 100, turret);
                        missile.position = GetMissileMuzzlePosition(turret);
                        missile.rotation = turret.rotation;
                        missile.alive = true;
                        missile.flag = delagate;
                        fired++;
                        return;
                    }
                }
            }
        }
        /// <summary>
        /// Builds a rotation with yaw equal to the turret's Y rotation plus velocityAngle degrees
        /// in radians, pitch equal to its X rotation, and no roll. It applies this to
        /// Vector3.Forward and scales the unit result by missilePower. With no turret rotation and
        /// an angle of 0, the result is (0, 0, -5).
        /// </summary>
        private Vector3 GetMissileMuzzleVelocity(float velocityAngle, gameComponent turret)
        {
            Matrix rotation = Matrix.CreateFromYawPitchRoll(turret.rotation.Y + MathHelper.ToRadians(velocityAngle), turret.rotation.X, 0);
            return Vector3.Normalize(Vector3.Transform(Vector3.Forward, rotation)) * missilePower;
        }
        /// <summary>
        /// The velocity is normalised again, so the spawn point is always MLMuzzleOffset from the
        /// turret whatever missilePower is.
        /// </summary>
        public Vector3 GetMissileMuzzlePosition(gameComponent turret)
        {
            return turret.position + (Vector3.Normalize(GetMissileMuzzleVelocity(0, turret)) * MLMuzzleOffset);
        }
        /// <summary>
        /// SideOffset is an angle in degrees, not a distance. The point stays MLMuzzleOffset from
        /// the turret but is swung around it by that angle, so -40 places it 40 degrees to one side
        /// of the aim.
        /// </summary>
        public Vector3 GetMissileMuzzlePositionOffset(float SideOffset, gameComponent turret)
        {
            return turret.position + (Vector3.Normalize(GetMissileMuzzleVelocity(SideOffset, turret)) * MLMuzzleOffset);
        }
    }
}
