/*
 * Configures how Entity Framework maps RoadNetworkFeature objects to the RoadNetworkFeature table.
 * The key is composite, made of network and feature id, four string columns get length limits, and
 * every listed property gets an explicit column name. Each feature is linked to one required
 * RoadNetwork through RoadNetworkId, with RoadNetworkFeatures on RoadNetwork as the other side of
 * that link.
 */
using System;
using Core.Data.Contract.Entities;
using System.Data.Entity.ModelConfiguration;

namespace Core.Data.EntityFramework.Mappings
{
    public class RoadNetworkFeatureMap : EntityTypeConfiguration<RoadNetworkFeature>
    {
        /// <summary>
        /// RoadNetworkId is both part of the key and the foreign key to RoadNetwork, so it is
        /// marked as not database-generated and its value comes from the parent network.
        /// </summary>
        public RoadNetworkFeatureMap()
        {
            // Primary Key
            this.HasKey(t => new { t.RoadNetworkId, t.RoadFeatureId });

            // Properties
            this.Property(t => t.RoadNetworkId).HasDatabaseGeneratedOption(System.ComponentModel.DataAnnotations.Schema.DatabaseGeneratedOption.None);

            // These limits become the column sizes in the model; string properties not listed here
            // keep EF's default length.
            this.Property(t => t.Name).HasMaxLength(500);
            this.Property(t => t.Number).HasMaxLength(100);
            this.Property(t => t.RoadLinkId).HasMaxLength(50);
            this.Property(t => t.USRN).HasMaxLength(50);

            this.ToTable("RoadNetworkFeature");
            this.Property(t => t.RoadNetworkId).HasColumnName("RoadNetworkId");
            // RoadFeatureId gets no generation option, and because the key is composite EF's
            // conventions do not make it an identity column, so callers supply it.
            this.Property(t => t.RoadFeatureId).HasColumnName("RoadFeatureId");
            this.Property(t => t.RoadLinkId).HasColumnName("RoadLinkId");
            this.Property(t => t.USRN).HasColumnName("USRN");
            this.Property(t => t.Code).HasColumnName("Code");
            this.Property(t => t.Name).HasColumnName("Name");
            this.Property(t => t.Number).HasColumnName("Number");
            this.Property(t => t.Nature).HasColumnName("Nature");
            this.Property(t => t.Direction).HasColumnName("Direction");
            this.Property(t => t.Type).HasColumnName("Type");
            this.Property(t => t.AGradeSeparation).HasColumnName("AGradeSeparation");
            this.Property(t => t.BGradeSeparation).HasColumnName("BGradeSeparation");
            this.Property(t => t.Length).HasColumnName("Length");
            this.Property(t => t.CarSpeed).HasColumnName("CarSpeed");
            this.Property(t => t.ReverseCarSpeed).HasColumnName("ReverseCarSpeed");
            this.Property(t => t.CycleSpeed).HasColumnName("CycleSpeed");
            this.Property(t => t.ReverseCycleSpeed).HasColumnName("ReverseCycleSpeed");
            this.Property(t => t.WalkSpeed).HasColumnName("WalkSpeed");
            this.Property(t => t.ReverseWalkSpeed).HasColumnName("ReverseWalkSpeed");
            // Naming each column explicitly, even where it matches the property, keeps the table
            // schema fixed if a property is renamed.
            this.Property(t => t.Car2).HasColumnName("Car2");
            this.Property(t => t.RevCar2).HasColumnName("RevCar2");
            this.Property(t => t.Car3).HasColumnName("Car3");
            this.Property(t => t.RevCar3).HasColumnName("RevCar3");
            this.Property(t => t.Car4).HasColumnName("Car4");
            this.Property(t => t.RevCar4).HasColumnName("RevCar4");
            this.Property(t => t.Car5).HasColumnName("Car5");
            this.Property(t => t.RevCar5).HasColumnName("RevCar5");
            this.Property(t => t.Car6).HasColumnName("Car6");
            this.Property(t => t.RevCar6).HasColumnName("RevCar6");

            // Relationships
            this.HasRequired(t => t.RoadNetwork)
                .WithMany(t => t.RoadNetworkFeatures)
                .HasForeignKey(d => d.RoadNetworkId);

        }
    }
}
