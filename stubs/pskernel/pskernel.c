/* Stand-in for the Parasolid kernel (native library pskernel): a small C library
   that keeps entities by integer tag, for the calls that the adapter makes.
   Curves (lines, B-curves), B-surfaces and wire bodies; a body's colour;
   bodies written to a plain text part file; sewing of wire bodies. */
#include <math.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define PK_ERROR_no_errors 0
#define PK_ERROR_bad_tag 1
#define PK_ERROR_bad_data 2
#define PK_ERROR_file_error 3
#define PK_ERROR_not_sewn 4

#define KNOT_TOL 1e-10

enum { PK_CLASS_curve = -1, PK_CLASS_line = 1, PK_CLASS_bcurve, PK_CLASS_bsurf, PK_CLASS_body };

typedef struct
{
	int cls;
	double pos[3], dir[3];
	int order, n_vertices;
	double *vertices, *weights, *knots;
	double t0, t1;
} curve;

typedef struct
{
	int cls;
	curve c;
	int order[2], n[2], form[4];
	double *vertices, *weights, *knots[2];
	int n_curves, colour;
	curve *curves;
} entity;

static entity **entities;
static int n_entities;
static int journalling = 1;
static int reporting = 1;

int PK_ENTITY_delete(int tag);

static entity *find(int tag, int cls)
{
	entity *e = tag > 0 && tag <= n_entities ? entities[tag - 1] : NULL;
	if (e == NULL || (cls != 0 && e->cls != cls && !(cls == PK_CLASS_curve && e->c.cls != 0)))
		return NULL;
	return e;
}

static int add(entity *e)
{
	entities = realloc(entities, (n_entities + 1) * sizeof *entities);
	entities[n_entities] = e;
	return ++n_entities;
}

static double *copy(const double *values, int n)
{
	if (values == NULL)
		return NULL;
	double *result = malloc(n * sizeof *result);
	memcpy(result, values, n * sizeof *result);
	return result;
}

static curve copy_curve(const curve *c)
{
	curve result = *c;
	if (c->cls == PK_CLASS_bcurve)
	{
		result.vertices = copy(c->vertices, 3 * c->n_vertices);
		result.weights = copy(c->weights, c->n_vertices);
		result.knots = copy(c->knots, c->n_vertices + c->order);
	}
	return result;
}

static void free_curve(curve *c)
{
	free(c->vertices);
	free(c->weights);
	free(c->knots);
}

static int knots_ok(int order, int n_vertices, int n_knots, const double *knots)
{
	if (order < 2 || n_vertices < order || n_knots != n_vertices + order)
		return 0;
	for (int i = 1; i < n_knots; i++)
		if (knots[i] < knots[i - 1])
			return 0;
	return knots[n_vertices] - knots[order - 1] > KNOT_TOL;
}

static int weights_ok(int n_weights, const double *weights, int n_vertices)
{
	if (n_weights == 0)
		return 1;
	if (n_weights != n_vertices)
		return 0;
	for (int i = 0; i < n_weights; i++)
		if (!(weights[i] > 0))
			return 0;
	return 1;
}

/* The degree order-1 basis functions of the B-curve at t, and their derivatives. */
static void basis(const curve *c, double t, double *N, double *dN)
{
	int p = c->order - 1, n = c->n_vertices, m = n + p;
	const double *U = c->knots;
	double *B = calloc(m, sizeof *B);
	int k = p;
	while (k < n - 1 && t >= U[k + 1])
		k++;
	B[k] = 1;
	for (int d = 1; d <= p; d++)
		for (int i = 0; i < m - d; i++)
		{
			double left = U[i + d] > U[i] ? B[i] / (U[i + d] - U[i]) : 0;
			double right = U[i + d + 1] > U[i + 1] ? B[i + 1] / (U[i + d + 1] - U[i + 1]) : 0;
			if (d == p)
				dN[i] = d * (left - right);
			B[i] = (t - U[i]) * left + (U[i + d + 1] - t) * right;
		}
	memcpy(N, B, n * sizeof *N);
	free(B);
}

static void eval(const curve *c, double t, double *point, double *deriv)
{
	if (c->cls == PK_CLASS_line)
	{
		for (int j = 0; j < 3; j++)
		{
			point[j] = c->pos[j] + t * c->dir[j];
			deriv[j] = c->dir[j];
		}
		return;
	}
	int n = c->n_vertices;
	double *N = malloc(2 * n * sizeof *N), *dN = N + n;
	double a[3] = { 0 }, da[3] = { 0 }, w = 0, dw = 0;
	basis(c, t, N, dN);
	for (int i = 0; i < n; i++)
	{
		double wi = c->weights ? c->weights[i] : 1;
		for (int j = 0; j < 3; j++)
		{
			a[j] += wi * N[i] * c->vertices[3 * i + j];
			da[j] += wi * dN[i] * c->vertices[3 * i + j];
		}
		w += wi * N[i];
		dw += wi * dN[i];
	}
	for (int j = 0; j < 3; j++)
	{
		point[j] = a[j] / w;
		deriv[j] = (da[j] - point[j] * dw) / w;
	}
	free(N);
}

static double distance(const double *p, const double *q)
{
	return sqrt((p[0] - q[0]) * (p[0] - q[0]) + (p[1] - q[1]) * (p[1] - q[1]) + (p[2] - q[2]) * (p[2] - q[2]));
}

/* Whether a curve end of one body is within the gap of a curve end of the other;
   with trusted orientations only an end meets a start. */
static int bodies_meet(const entity *a, const entity *b, double gap, int trust_orientations)
{
	for (int i = 0; i < a->n_curves; i++)
		for (int j = 0; j < b->n_curves; j++)
		{
			double p[2][3], q[2][3], d[3];
			eval(&a->curves[i], a->curves[i].t0, p[0], d);
			eval(&a->curves[i], a->curves[i].t1, p[1], d);
			eval(&b->curves[j], b->curves[j].t0, q[0], d);
			eval(&b->curves[j], b->curves[j].t1, q[1], d);
			for (int s = 0; s < 2; s++)
				for (int e = 0; e < 2; e++)
					if ((!trust_orientations || s != e) && distance(p[s], q[e]) <= gap)
						return 1;
		}
	return 0;
}

int PK_LINE_create(const double *position, const double *direction, int *line)
{
	double length = sqrt(direction[0] * direction[0] + direction[1] * direction[1] + direction[2] * direction[2]);
	if (!(length > KNOT_TOL && length < HUGE_VAL))
		return PK_ERROR_bad_data;
	entity *e = calloc(1, sizeof *e);
	e->cls = e->c.cls = PK_CLASS_line;
	for (int j = 0; j < 3; j++)
	{
		e->c.pos[j] = position[j];
		e->c.dir[j] = direction[j] / length;
	}
	*line = add(e);
	return PK_ERROR_no_errors;
}

int PK_BCURVE_create(int order, int n_vertices, int n_coordinates, const double *coordinates,
	int n_weights, const double *weights, int n_knots, const double *knots, int *bcurve)
{
	if (!knots_ok(order, n_vertices, n_knots, knots) || n_coordinates != 3 * n_vertices
		|| !weights_ok(n_weights, weights, n_vertices))
		return PK_ERROR_bad_data;
	entity *e = calloc(1, sizeof *e);
	e->cls = e->c.cls = PK_CLASS_bcurve;
	e->c.order = order;
	e->c.n_vertices = n_vertices;
	e->c.vertices = copy(coordinates, n_coordinates);
	e->c.weights = n_weights ? copy(weights, n_weights) : NULL;
	e->c.knots = copy(knots, n_knots);
	*bcurve = add(e);
	return PK_ERROR_no_errors;
}

/* Sizes first; where the arrays are given, the data too: vertices as x, y, z,
   weights only for a rational curve, knots as distinct values with multiplicities. */
int PK_BCURVE_ask(int bcurve, int *order, int *n_vertices, int *rational, int *n_knots,
	double *vertices, double *weights, double *knots, int *multiplicities)
{
	entity *e = find(bcurve, PK_CLASS_bcurve);
	if (e == NULL)
		return PK_ERROR_bad_tag;
	curve *c = &e->c;
	*order = c->order;
	*n_vertices = c->n_vertices;
	*rational = c->weights != NULL;
	*n_knots = 0;
	for (int i = 0; i < c->n_vertices + c->order; i++)
	{
		if (i == 0 || c->knots[i] - c->knots[i - 1] > KNOT_TOL)
		{
			if (knots != NULL)
			{
				knots[*n_knots] = c->knots[i];
				multiplicities[*n_knots] = 0;
			}
			++*n_knots;
		}
		if (multiplicities != NULL)
			multiplicities[*n_knots - 1]++;
	}
	if (vertices != NULL)
		memcpy(vertices, c->vertices, 3 * c->n_vertices * sizeof *vertices);
	if (weights != NULL && c->weights != NULL)
		memcpy(weights, c->weights, c->n_vertices * sizeof *weights);
	return PK_ERROR_no_errors;
}

int PK_BSURF_create(int u_order, int v_order, int n_u_vertices, int n_v_vertices,
	int u_closed, int v_closed, int u_periodic, int v_periodic,
	int n_u_knots, const double *u_knots, int n_v_knots, const double *v_knots,
	int n_coordinates, const double *coordinates, int n_weights, const double *weights, int *bsurf)
{
	int n = n_u_vertices * n_v_vertices;
	if (!knots_ok(u_order, n_u_vertices, n_u_knots, u_knots) || !knots_ok(v_order, n_v_vertices, n_v_knots, v_knots)
		|| n_coordinates != 3 * n || !weights_ok(n_weights, weights, n))
		return PK_ERROR_bad_data;
	entity *e = calloc(1, sizeof *e);
	e->cls = PK_CLASS_bsurf;
	e->order[0] = u_order;
	e->order[1] = v_order;
	e->n[0] = n_u_vertices;
	e->n[1] = n_v_vertices;
	e->form[0] = u_closed;
	e->form[1] = v_closed;
	e->form[2] = u_periodic;
	e->form[3] = v_periodic;
	e->knots[0] = copy(u_knots, n_u_knots);
	e->knots[1] = copy(v_knots, n_v_knots);
	e->vertices = copy(coordinates, n_coordinates);
	e->weights = n_weights ? copy(weights, n_weights) : NULL;
	*bsurf = add(e);
	return PK_ERROR_no_errors;
}

int PK_CURVE_eval(int crv, double t, double *point, double *derivative)
{
	entity *e = find(crv, PK_CLASS_curve);
	if (e == NULL)
		return PK_ERROR_bad_tag;
	eval(&e->c, t, point, derivative);
	return PK_ERROR_no_errors;
}

int PK_CURVE_make_wire_body(int crv, double t0, double t1, int *body)
{
	entity *e = find(crv, PK_CLASS_curve);
	if (e == NULL)
		return PK_ERROR_bad_tag;
	if (!(t1 - t0 > KNOT_TOL) || (e->cls == PK_CLASS_bcurve
		&& (t0 < e->c.knots[e->c.order - 1] - KNOT_TOL || t1 > e->c.knots[e->c.n_vertices] + KNOT_TOL)))
		return PK_ERROR_bad_data;
	entity *b = calloc(1, sizeof *b);
	b->cls = PK_CLASS_body;
	b->colour = -1;
	b->n_curves = 1;
	b->curves = malloc(sizeof *b->curves);
	b->curves[0] = copy_curve(&e->c);
	b->curves[0].t0 = t0;
	b->curves[0].t1 = t1;
	*body = add(b);
	return PK_ERROR_no_errors;
}

int PK_BODY_set_colour(int body, int rgb)
{
	entity *b = find(body, PK_CLASS_body);
	if (b == NULL)
		return PK_ERROR_bad_tag;
	b->colour = rgb;
	return PK_ERROR_no_errors;
}

int PK_BODY_ask_colour(int body, int *rgb)
{
	entity *b = find(body, PK_CLASS_body);
	if (b == NULL)
		return PK_ERROR_bad_tag;
	*rgb = b->colour;
	return PK_ERROR_no_errors;
}

int PK_PART_transmit(int n_bodies, const int *bodies, const char *file_name)
{
	for (int i = 0; i < n_bodies; i++)
		if (find(bodies[i], PK_CLASS_body) == NULL)
			return PK_ERROR_bad_tag;
	FILE *f = fopen(file_name, "w");
	if (f == NULL)
		return PK_ERROR_file_error;
	fprintf(f, "PART %d\n", n_bodies);
	for (int i = 0; i < n_bodies; i++)
	{
		entity *b = find(bodies[i], PK_CLASS_body);
		fprintf(f, "BODY %d COLOUR %d CURVES %d\n", bodies[i], b->colour, b->n_curves);
		for (int k = 0; k < b->n_curves; k++)
		{
			curve *c = &b->curves[k];
			if (c->cls == PK_CLASS_line)
			{
				fprintf(f, "LINE %.17g %.17g POSITION %.17g %.17g %.17g DIRECTION %.17g %.17g %.17g\n",
					c->t0, c->t1, c->pos[0], c->pos[1], c->pos[2], c->dir[0], c->dir[1], c->dir[2]);
				continue;
			}
			fprintf(f, "BCURVE %.17g %.17g ORDER %d VERTICES %d RATIONAL %d\n",
				c->t0, c->t1, c->order, c->n_vertices, c->weights != NULL);
			for (int v = 0; v < c->n_vertices; v++)
			{
				fprintf(f, "%.17g %.17g %.17g", c->vertices[3 * v], c->vertices[3 * v + 1], c->vertices[3 * v + 2]);
				if (c->weights != NULL)
					fprintf(f, " %.17g", c->weights[v]);
				fprintf(f, "\n");
			}
			fprintf(f, "KNOTS");
			for (int j = 0; j < c->n_vertices + c->order; j++)
				fprintf(f, " %.17g", c->knots[j]);
			fprintf(f, "\n");
		}
	}
	return fclose(f) == 0 ? PK_ERROR_no_errors : PK_ERROR_file_error;
}

/* Bodies that meet within the gap, directly or through others, become one body;
   the inputs are deleted. Nothing changes where a tag is not a live body or no two bodies meet. */
int PK_BODY_sew(int n_bodies, const int *bodies, double gap, int trust_orientations, int *n_sewn, int *sewn)
{
	for (int i = 0; i < n_bodies; i++)
		if (find(bodies[i], PK_CLASS_body) == NULL)
			return PK_ERROR_bad_tag;
	int *group = malloc(n_bodies * sizeof *group), joined = 0;
	for (int i = 0; i < n_bodies; i++)
		group[i] = i;
	for (int i = 0; i < n_bodies; i++)
		for (int j = i + 1; j < n_bodies; j++)
			if (group[i] != group[j] && bodies_meet(find(bodies[i], 0), find(bodies[j], 0), gap, trust_orientations))
			{
				int old = group[j];
				for (int k = 0; k < n_bodies; k++)
					if (group[k] == old)
						group[k] = group[i];
				joined = 1;
			}
	*n_sewn = 0;
	for (int i = 0; joined && i < n_bodies; i++)
	{
		if (group[i] != i)
			continue;
		entity *b = calloc(1, sizeof *b);
		b->cls = PK_CLASS_body;
		b->colour = find(bodies[i], 0)->colour;
		for (int k = 0; k < n_bodies; k++)
		{
			entity *part = find(bodies[k], 0);
			if (group[k] != i)
				continue;
			b->curves = realloc(b->curves, (b->n_curves + part->n_curves) * sizeof *b->curves);
			for (int c = 0; c < part->n_curves; c++)
				b->curves[b->n_curves++] = copy_curve(&part->curves[c]);
		}
		sewn[(*n_sewn)++] = add(b);
	}
	free(group);
	if (!joined)
		return PK_ERROR_not_sewn;
	for (int i = 0; i < n_bodies; i++)
		PK_ENTITY_delete(bodies[i]);
	return PK_ERROR_no_errors;
}

int PK_ENTITY_delete(int tag)
{
	entity *e = find(tag, 0);
	if (e == NULL)
		return PK_ERROR_bad_tag;
	free_curve(&e->c);
	for (int k = 0; k < e->n_curves; k++)
		free_curve(&e->curves[k]);
	free(e->curves);
	free(e->vertices);
	free(e->weights);
	free(e->knots[0]);
	free(e->knots[1]);
	free(e);
	entities[tag - 1] = NULL;
	return PK_ERROR_no_errors;
}

int PK_ENTITY_is(int tag, int *is_entity)
{
	*is_entity = find(tag, 0) != NULL;
	return PK_ERROR_no_errors;
}

int PK_SESSION_set_journalling(int on)
{
	journalling = on;
	return PK_ERROR_no_errors;
}

int PK_SESSION_ask_journalling(int *on)
{
	*on = journalling;
	return PK_ERROR_no_errors;
}

int PK_DEBUG_report_stop(void)
{
	reporting = 0;
	return PK_ERROR_no_errors;
}

int PK_DEBUG_report_ask(int *on)
{
	*on = reporting;
	return PK_ERROR_no_errors;
}
